/*
 * Describes a file by name, path, size and hash, serialized to JSON under lower-case keys, with
 * value equality that ignores the path.
 */
using Newtonsoft.Json;
using System;

namespace SCStatistic.Model
{
    public class FileModel : IEquatable<FileModel>
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("path")]
        public string Path { get; set; }
        [JsonProperty("size")]
        public long Size { get; set; }
        [JsonProperty("hash")]
        public string Hash { get; set; }

        public bool Equals(FileModel other)
        {
            if (other == null)
                return false;

            // Path is left out, so the same content stored under two folders compares equal and
            // hashes alike.
            return this.Name == other.Name && this.Size == other.Size && this.Hash == other.Hash;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as FileModel);
        }

        public override int GetHashCode()
        {
            return (Name, Size, Hash).GetHashCode();
        }
    }
}
