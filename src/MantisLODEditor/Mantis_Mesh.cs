/*
 * Holds a mesh with an index, an identifier and triangle buffers. It starts with index -1, no uuid
 * and an output count of zero.
 */
using UnityEngine;

namespace MantisLODEditor
{
    public class Mantis_Mesh
    {
        public Mesh mesh;
        public int index;
        public string uuid;
        public int[][] origin_triangles;
        public int[] out_triangles;
        public int out_count;

        public Mantis_Mesh()
        {
            this.index = -1;
            this.uuid = null;
            this.out_count = 0;
        }
    }
}
