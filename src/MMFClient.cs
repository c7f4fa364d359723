using System;
using System.IO;
using System.IO.MemoryMappedFiles;

namespace Quaberix.DALNOLIN.HLLAPI
{
    /// <summary>
    /// Reads the workspace map of the Flex terminal emulator. Named maps open only on Windows,
    /// so the map is backed by the file Flex-HLLAPI-Workspace in the temp folder.
    /// </summary>
    public class MMFClient
    {
        public const String WORKSPACE_NAME = "Flex-HLLAPI-Workspace";

        private Workspace readWorkspace()
        {
            String strPath = Path.Combine(Path.GetTempPath(), WORKSPACE_NAME);
            using (MemoryMappedFile mmf = MemoryMappedFile.CreateFromFile(strPath, FileMode.Open, null, 0, MemoryMappedFileAccess.Read))
            using (MemoryMappedViewStream view = mmf.CreateViewStream(0, 0, MemoryMappedFileAccess.Read))
            {
                byte[] bytes = new byte[view.Length];
                view.ReadExactly(bytes);
                return STRUCTCONVERSION.fromBytes<Workspace>(bytes);
            }
        }

        /// <summary>
        /// The WSID bytes: 1 where that service is running
        /// </summary>
        public byte[] GetWSIDs()
        {
            return readWorkspace().WSID;
        }

        /// <summary>
        /// The workspace entry of a short name, an empty entry when there is none
        /// </summary>
        public ShortName GetShortnameInfo(char shortName)
        {
            foreach (ShortName entry in readWorkspace().SessionShortNames)
            {
                if (entry.shortName == shortName)
                {
                    return entry;
                }
            }
            return new ShortName();
        }
    }
}
