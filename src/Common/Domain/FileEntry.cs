/*
 * Names one file along with its absolute path and creation time.
 */
using System;

namespace MessageManagerDataSource.Common.Domain
{
    public class FileEntry
    {
        public string Name { get; set; }
        public string AbsolutePath { get; set; }
        public DateTime CreateDate { get; set; }

    }
}
