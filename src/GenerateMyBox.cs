using System;
using UnityEngine;

public class GenerateMyBox : MonoBehaviour
{
   enum tett
   {
      A = 1,
      B,
      C,
      D,
      A1,
      B1,
      C1,
      D1
   }

   float speed;

   void Start()
   {
      // Writes a Wavefront OBJ cube: the 'g' line names the group, 'v' lines give the corners and
      // 'f' lines give the triangles.
      string fileData = "g MyBox \n";
      // a cube is defined by 8 corners
      Vector3 A = new Vector3(1f, -1f, -1f);
      Vector3 B = new Vector3(1f, -1f, 1f);
      Vector3 C = new Vector3(-1f, -1f, 1f);
      Vector3 D = new Vector3(-1f, -1f, -1f);
      Vector3 A1 = new Vector3(1f, 1f, -1f);
      Vector3 B1 = new Vector3(1f, 1f, 1f);
      Vector3 C1 = new Vector3(-1f, 1f, 1f);
      Vector3 D1 = new Vector3(-1f, 1f, -1f);
      // all known vertices for a cube
      Vector3[] allVertices = new Vector3[8] { A, B, C, D, A1, B1, C1, D1 };
      // vertex indices of the cube's triangles
      Vector3[] cube = new Vector3[12]
      {
         new Vector3(1f, 2f, 3f),
         new Vector3(1f, 4f, 3f),
         new Vector3(2f, 6f, 7f),
         new Vector3(2f, 3f, 7f),
         new Vector3(1f, 5f, 8f),
         new Vector3(1f, 4f, 8f),
         new Vector3(5f, 6f, 7f),
         new Vector3(5f, 8f, 7f),
         new Vector3(4f, 8f, 7f),
         new Vector3(4f, 3f, 7f),
         new Vector3(1f, 5f, 6f),
         new Vector3(1f, 2f, 6f)
      };
      for (int i = 0; i < 8; i++)
      {
         fileData += String.Format("v {0} {1} {2}\n", allVertices[i].x, allVertices[i].y, allVertices[i].z);
      }
      for (int i = 0; i < cube.Length; i++)
      {
         // Each face corner gives only its vertex index, as the file has no texture or normal lines.
         fileData += String.Format("f {0} {1} {2}\n", cube[i].x, cube[i].y, cube[i].z);
      }
      // The relative path is resolved against the working directory, and an existing file is
      // overwritten.
      using (System.IO.StreamWriter file = new System.IO.StreamWriter("AAA_MYBOX.obj"))
      {
         file.WriteLine(fileData);
      }
   }
}
