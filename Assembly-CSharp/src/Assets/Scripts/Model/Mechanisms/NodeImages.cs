/*
 * Groups image file paths under one node index; a group always starts with at least one path.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.Mechanisms
{
    public class NodeImages
    {
        public int NodeIndex { get; private set; }
        public List<string> ImagesFileNames { get; private set; } = new List<string>();

        public NodeImages(int idx, string pathToFile)
        {
            NodeIndex = idx;
            ImagesFileNames.Add(pathToFile);
        }

        public NodeImages CreateClone()
        {
            // Seeds the clone with the first path, as the constructor requires. The loop then adds
            // the rest and skips any path already present, so duplicates in the source collapse to
            // one.
            NodeImages clone = new NodeImages(NodeIndex, ImagesFileNames.Count > 0 ? ImagesFileNames[0] : "");
            foreach (string imgName in ImagesFileNames) {
                if(!clone.ImagesFileNames.Contains(imgName))
                    clone.ImagesFileNames.Add(imgName);
            }
            return clone;
        }
    }
}
