/*
 * Maps the six faces of this object's 24-vertex box mesh onto rectangles in u 0.5 to 1 and v 0.5
 * to 1 of the material's texture, and forwards quick taps to list_skins. Start reads the UVs,
 * overwrites all 24 and writes them back. OnMouseUp passes this GameObject to skinDetailShow after
 * a brief press that barely moved.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class uv_skin_hat : MonoBehaviour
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
        uvs[2] = new Vector2(0.125f * 5.00f, 0.375f * 2.0f);
        // Each factor pair is an eighth of the width times a doubled height: east spans u 0.625 to
        // 0.75 (0.125 × 5, 0.125 × 6) and v 0.5 to 0.75 (0.25 × 2, 0.375 × 2).
        uvs[3] = new Vector2(0.125f * 6.00f, 0.375f * 2.0f);
        uvs[0] = new Vector2(0.125f * 5.00f, 0.25f * 2.0f);
        uvs[1] = new Vector2(0.125f * 6.00f, 0.25f * 2.0f);
        // north
        uvs[11] = new Vector2(0.125f * 7.00f, 0.375f * 2.0f);
        // North reaches u 1.0 (0.125 × 8), the texture's right edge.
        uvs[10]= new Vector2(0.125f * 8.00f , 0.375f * 2.0f);
        uvs[7] = new Vector2(0.125f * 7.00f, 0.25f * 2.0f);
        uvs[6] = new Vector2(0.125f * 8.00f, 0.25f * 2.0f);
        // West
        uvs[17] = new Vector2(0.125f * 6.00f, 0.375f * 2.0f);
        uvs[18] = new Vector2(0.125f * 7.00f, 0.375f * 2.0f);
        uvs[16] = new Vector2(0.125f * 6.00f, 0.25f * 2.0f);
        uvs[19] = new Vector2(0.125f * 7.00f, 0.25f * 2.0f);
        // south
        uvs[21] = new Vector2(0.125f * 4.00f, 0.375f * 2.0f);
        uvs[22] = new Vector2(0.125f * 5.00f, 0.375f * 2.0f);
        uvs[20] = new Vector2(0.125f * 4.00f, 0.25f * 2.0f);
        uvs[23] = new Vector2(0.125f * 5.00f, 0.25f * 2.0f);
        // Top
		uvs[4] = new Vector2(0.125f * 5.0f, 0.5f * 2.0f);
        uvs[5] = new Vector2(0.125f * 6.0f, 0.5f * 2.0f);
		// Top shares its lower edge, v 0.75, with the upper edge of the side faces and runs up to
		// 1.0.
		uvs[8] = new Vector2(0.125f * 5.0f, 0.375f * 2f);
        uvs[9] = new Vector2(0.125f * 6.0f, 0.375f * 2.0f);
		// bottom
        uvs[15] = new Vector2(0.125f * 6.0f, 0.5f * 2.0f);
        uvs[13] = new Vector2(0.125f * 7.0f, 0.5f * 2.0f);
		uvs[12] = new Vector2(0.125f * 6.0f, 0.375f * 2.0f);
        uvs[14] = new Vector2(0.125f * 7.0f, 0.375f * 2.0f);
        #endregion end origin
        
        // assign the array of uvs to the mesh's uv.
        mesh.uv = uvs;
    }

	void OnMouseUp()
	{
		// Both checks find skin_inapp again by name, so an active object with that name and a
		// list_skins component must exist whenever this object can be clicked.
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
