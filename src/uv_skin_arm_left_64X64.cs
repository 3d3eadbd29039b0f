/*
 * Maps each of the six four-vertex faces of this object's box mesh onto a rectangle inside u 0.5
 * to 0.75 and v 0 to 0.25 of the material's texture, and forwards quick taps on the object to
 * list_skins. Start copies the UV array, overwrites all 24 indices and assigns it back, so the
 * mesh must have at least 24 vertices. OnMouseUp calls skinDetailShow with this GameObject only
 * for a short press that barely moved.
 */
using UnityEngine;
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class uv_skin_arm_left_64X64 : MonoBehaviour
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
        //==== Left (Origin) ====
        // east ==== ok
        uvs[2] = new Vector2(0.5f * 1.125f, 0.1875f);
        // East face spans u 0.5625 to 0.625 and v 0 to 0.1875. All four side faces share that v
        // range, so they form one strip, with top and bottom stacked above it at v 0.1875 to 0.25.
        uvs[3] = new Vector2(0.5f * 1.25f, 0.1875f);
        uvs[0] = new Vector2(0.5f * 1.125f, 0);
        uvs[1] = new Vector2(0.5f * 1.25f, 0);
        // north ==== ok
        uvs[11] = new Vector2(0.5f * 1.375f, 0.1875f);
        uvs[10] = new Vector2(0.5f * 1.5f, 0.1875f);
        uvs[7] = new Vector2(0.5f * 1.375f, 0);
        uvs[6] = new Vector2(0.5f * 1.5f, 0);
        // West ==== ok
        uvs[17] = new Vector2(0.5f * 1.25f, 0.1875f);
        uvs[18] = new Vector2(0.5f * 1.375f, 0.1875f);
        uvs[16] = new Vector2(0.5f * 1.25f, 0);
        uvs[19] = new Vector2(0.5f * 1.375f, 0);
        // South ==== ok
        uvs[21] = new Vector2(0.5f * 1.0f, 0.1875f);
        uvs[22] = new Vector2(0.5f * 1.125f, 0.1875f);
        uvs[20] = new Vector2(0.5f * 1.0f, 0);
        uvs[23] = new Vector2(0.5f * 1.125f, 0);
        // Top ==== ok
        uvs[4] = new Vector2(0.5f * 1.125f, 0.25f);
        uvs[5] = new Vector2(0.5f * 1.25f, 0.25f);
        uvs[8] = new Vector2(0.5f * 1.125f, 0.1875f);
        uvs[9] = new Vector2(0.5f * 1.25f, 0.1875f);
        // Bottom
        uvs[15] = new Vector2(0.5f * 1.25f, 0.25f);
        uvs[13] = new Vector2(0.5f * 1.375f, 0.25f);
        uvs[12] = new Vector2(0.5f * 1.25f, 0.1875f);
        uvs[14] = new Vector2(0.5f * 1.375f, 0.1875f);
        #endregion end origin

        // assign the array of uvs to the mesh's uv.
        mesh.uv = uvs;
    }

	void OnMouseUp()
	{
		// Requires an active object named skin_inapp with a list_skins component. GameObject.Find
		// runs again for each lookup, so renaming that object breaks all three.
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
