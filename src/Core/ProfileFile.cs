using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace HuaweiUpdateExtractor.Core
{
    /// <summary>
    /// The profiles file: profile elements holding file elements with the attributes type,
    /// filename, partition and filetype (image, checksum or signature; image when left out).
    /// </summary>
    public class ProfileFile
    {
        private readonly XDocument _document;

        public ProfileFile(string path)
        {
            _document = XDocument.Load(path);
        }

        public List<Profile> GetProfiles()
        {
            return _document.Root.Elements("profile")
                            .Select(p => new Profile((string)p.Attribute("name"), p.Elements("file").Select(f => new File
                            {
                                Type = (string)f.Attribute("type"),
                                Filename = (string)f.Attribute("filename"),
                                Partition = (string)f.Attribute("partition"),
                                Filetype = (FileType)Enum.Parse(typeof(FileType), (string)f.Attribute("filetype") ?? "image", true)
                            }).ToList()))
                            .ToList();
        }
    }
}
