using System.Collections.Generic;

namespace HuaweiUpdateExtractor.Core
{
    public class Profile
    {
        private readonly List<File> _files;

        public Profile(string name, List<File> files)
        {
            Name = name;
            _files = files;
        }

        public string Name { get; private set; }

        /// <summary>
        /// A new list each call, so a caller may add and remove entries in its own copy.
        /// </summary>
        public List<File> GetFiles()
        {
            return new List<File>(_files);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
