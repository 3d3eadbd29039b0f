/*
 * Maps the six faces of this object's 24-vertex box mesh to rectangles in u 0.625 to 0.875 and v
 * 0.5 to 0.75 of the material's texture, and passes quick taps on the object to list_skins. Start
 * reads the mesh's UVs, replaces indices 0 to 23 face by face and writes them back; edits to the
 * array have no effect until that final assignment. OnMouseUp forwards this GameObject to
 * skinDetailShow after a short, still press.
 */
using UnityEngine;
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class uv_skin_arm_right_64X64 : MonoBehaviour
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
        //==== Origin ====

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
        //==== Right (Origin) ====
        // east
        uvs[2] = new Vector2(0.5f * 1.375f, 0.6875f);
        // Same layout as the left-arm 64X64 file, shifted by 0.125 in u and 0.5 in v: east here is
        // u 0.6875 to 0.75 and v 0.5 to 0.6875, where that file has 0.5625 to 0.625 and 0 to
        // 0.1875.
        uvs[3] = new Vector2(0.5f * 1.5f, 0.6875f);
        uvs[0] = new Vector2(0.5f * 1.375f, 0.5f);
        uvs[1] = new Vector2(0.5f * 1.5f, 0.5f);
        // north
        uvs[11] = new Vector2(0.5f * 1.625f, 0.6875f);
        uvs[10] = new Vector2(0.5f * 1.75f, 0.6875f);
        uvs[7] = new Vector2(0.5f * 1.625f, 0.5f);
        uvs[6] = new Vector2(0.5f * 1.75f, 0.5f);
        // West 
        uvs[17] = new Vector2(0.5f * 1.5f, 0.6875f);
        uvs[18] = new Vector2(0.5f * 1.625f  , 0.6875f);
        uvs[16] = new Vector2(0.5f * 1.5f, 0.5f);
        uvs[19] = new Vector2(0.5f * 1.625f, 0.5f);
        // South 
        uvs[21] = new Vector2(0.5f * 1.25f, 0.6875f);
        uvs[22] = new Vector2(0.5f * 1.375f, 0.6875f);
        uvs[20] = new Vector2(0.5f * 1.25f, 0.5f);
        uvs[23] = new Vector2(0.5f * 1.375f, 0.5f);
        // Top 
        uvs[4] = new Vector2(0.5f * 1.375f, 0.75f);
        uvs[5] = new Vector2(0.5f * 1.5f, 0.75f);
        uvs[8] = new Vector2(0.5f * 1.375f, 0.6875f);
        uvs[9] = new Vector2(0.5f * 1.5f, 0.6875f);
        // Bottom
        uvs[15] = new Vector2(0.5f * 1.5f, 0.75f);
        uvs[13] = new Vector2(0.5f * 1.625f, 0.75f);
        uvs[12] = new Vector2(0.5f * 1.5f, 0.6875f);
        uvs[14] = new Vector2(0.5f * 1.625f, 0.6875f);

        #endregion end origin

        // assign the array of uvs to the mesh's uv.
        mesh.uv = uvs;
    }

	void OnMouseUp()
	{
		// Time.time minus the recorded press time must stay under 0.25 s. A press at 3.0 s
		// released at 3.3 s gives 0.3 and is ignored.
		if (Time.time - GameObject.Find ("skin_inapp").GetComponent<list_skins> ().timerTouchStart < 0.25f) 
		{
			if (Mathf.Abs(Input.mousePosition.y - GameObject.Find ("skin_inapp").GetComponent<list_skins> ().worldStartPoint0.y) < 60)
			{
				Vector3 pos = transform.parent.position;
				Texture2D tex = GetComponent<Renderer>().material.mainTexture as Texture2D;
				GameObject parent = transform.parent.gameObject;
				GameObject ob = transform.gameObject;

				GameObject.Find ("skin_inapp").GetComponent<list_skins> ().skinDetailShow (ob);
			}
		}		
	}
}
