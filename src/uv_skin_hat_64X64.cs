/*
 * Maps the faces of this object's 24-vertex box mesh to rectangles in u 0.5 to 1 and v 0.75 to 1
 * of the material's texture, and reports quick taps on the object to list_skins. Start copies the
 * mesh UVs, rewrites indices 0 to 23 and assigns them back. OnMouseUp passes this GameObject to
 * skinDetailShow when the release comes soon after the press and close to it.
 */
using UnityEngine;
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class uv_skin_hat_64X64 : MonoBehaviour
{


    #region Texture
    Texture2D textu = null;
    byte[] imagByte = null;
    #endregion

    /*
	 *    *--------*
	 *    | 0    1 |
	 *    | 2    3 |
	 *    *--------*
	  */

	Mesh mesh;
	Vector2[] uvs;
	// Use this for initialization
    private void Start()
    {
        /*
         *    *--------*
         *    | 0    1 |
         *    | 2    3 |
         *    *--------* 
         */
        mesh = GetComponent<MeshFilter>().mesh;
        // take a copy of the mesh's current uvs
        uvs = mesh.uv;

        #region origin
        //==== Origin ====

        // east
        uvs[2] = new Vector2(0.125f * 5f, 0.4375f * 2.0f);
        // Same u columns as the other hat file but half the height: the sides span v 0.75 to 0.875
        // (0.375 × 2, 0.4375 × 2), and top and bottom span 0.875 to 1.0.
        uvs[3] = new Vector2(0.125f * 6.0f, 0.4375f * 2.0f);
        uvs[0] = new Vector2(0.125f * 5.0f, 0.375f * 2.0f);
        uvs[1] = new Vector2(0.125f * 6.0f, 0.375f * 2.0f);
        // north
        uvs[11] = new Vector2(0.125f * 7.0f, 0.4375f * 2.0f);
        uvs[10] = new Vector2(0.125f * 8.0f, 0.4375f * 2.0f);
        uvs[7] = new Vector2(0.125f * 7.0f, 0.375f * 2.0f);
        uvs[6] = new Vector2(0.125f * 8, 0.375f * 2.0f);
        // West
        uvs[17] = new Vector2(0.125f * 6.0f, 0.4375f * 2.0f);
        uvs[18] = new Vector2(0.125f * 7.0f, 0.4375f * 2.0f);
        uvs[16] = new Vector2(0.125f * 6.0f, 0.375f * 2.0f);
        uvs[19] = new Vector2(0.125f * 7.0f, 0.375f * 2.0f);
        // south
        uvs[21] = new Vector2(0.125f * 4.0f, 0.4375f * 2.0f);
        uvs[22] = new Vector2(0.125f * 5.0f, 0.4375f * 2.0f);
        uvs[20] = new Vector2(0.125f * 4.0f, 0.375f * 2.0f);
        uvs[23] = new Vector2(0.125f * 5.0f, 0.375f * 2.0f);
        // Top
        uvs[4] = new Vector2(0.125f * 5.0f, 0.5f * 2.0f);
        uvs[5] = new Vector2(0.125f * 6.0f, 0.5f * 2.0f);
        uvs[8] = new Vector2(0.125f * 5.0f, 0.4375f * 2);
        uvs[9] = new Vector2(0.125f * 6f, 0.4375f * 2.0f);
        // bottom
        uvs[15] = new Vector2(0.125f * 6f, 0.5f * 2.0f);
        uvs[13] = new Vector2(0.125f * 7.0f, 0.5f * 2.0f);
        uvs[12] = new Vector2(0.125f * 6f, 0.4375f * 2.0f);
        uvs[14] = new Vector2(0.125f * 7.0f, 0.4375f * 2.0f);
        #endregion end origin

        // assign the array of uvs to the mesh's uv.
        mesh.uv = uvs;
    }

	void OnMouseUp()
	{
		// A release 0.1 s after the press and 40 pixels lower passes both tests. A release at 0.3
		// s, or 61 pixels away, fails one test and nothing happens.
		if (Time.time - GameObject.Find ("skin_inapp").GetComponent<list_skins> ().timerTouchStart < 0.25f) 
		{
			if (Mathf.Abs(Input.mousePosition.y - GameObject.Find ("skin_inapp").GetComponent<list_skins> ().worldStartPoint0.y) < 60)
			{
				Vector3 pos = transform.parent.position;
				Texture2D tex = GetComponent<Renderer>().material.mainTexture as Texture2D;
				GameObject parent = transform.parent.gameObject;
				// skinDetailShow receives this face-mapped object itself, not its parent.
				GameObject ob = transform.gameObject;

				GameObject.Find ("skin_inapp").GetComponent<list_skins> ().skinDetailShow (ob);
			}
		}
	}
}
