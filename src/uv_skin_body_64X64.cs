/*
 * Maps the six faces of this object's box mesh onto rectangles in u 0.25 to 0.625 and v 0.5 to
 * 0.75 of the material's texture, and forwards quick taps to list_skins. Start copies the 24 UVs,
 * rewrites every index and assigns the array back, so later frames render with the new mapping.
 * OnMouseUp passes this GameObject to skinDetailShow after a brief press that moved little
 * vertically.
 */
using UnityEngine;
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class uv_skin_body_64X64 : MonoBehaviour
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
        uvs[2] = new Vector2(0.25f * 1.25f, 0.6875f);
        // The side faces share v 0.5 to 0.6875, which is 0.1875 high. Top and bottom sit above
        // them at 0.6875 to 0.75, with top over east at u 0.3125 to 0.4375 and bottom beside it at
        // 0.4375 to 0.5625.
        uvs[3] = new Vector2(0.25f * 1.75f, 0.6875f);
        uvs[0] = new Vector2(0.25f * 1.25f, 0.5f);
        uvs[1] = new Vector2(0.25f * 1.75f, 0.5f);
        // North 2.0, 0.5
        uvs[11] = new Vector2(0.25f * 2f, 0.6875f);
        uvs[10] = new Vector2(0.25f * 2.5f, 0.6875f);
        uvs[7] = new Vector2(0.25f * 2.0f, 0.5f);
        uvs[6] = new Vector2(0.25f * 2.5f, 0.5f);
        // West
        uvs[17] = new Vector2(0.25f * 1.75f, 0.6875f);
        uvs[18] = new Vector2(0.25f * 2f, 0.6875f);
        uvs[16] = new Vector2(0.25f * 1.75f, 0.5f);
        uvs[19] = new Vector2(0.25f * 2.0f, 0.5f);
        // South (rotate direction)
        uvs[21] = new Vector2(0.25f * 1f, 0.6875f);
        uvs[22] = new Vector2(0.25f * 1.25f, 0.6875f);
        uvs[20] = new Vector2(0.25f * 1.0f, 0.5f);
        uvs[23] = new Vector2(0.25f * 1.25f, 0.5f);
        //Top
        uvs[4] = new Vector2(0.25f * 1.25f, 0.75f);
        uvs[5] = new Vector2(0.25f * 1.75f, 0.75f);
        uvs[8] = new Vector2(0.25f * 1.25f, 0.6875f);
        uvs[9] = new Vector2(0.25f * 1.75f, 0.6875f);
        //Bottom
        uvs[15] = new Vector2(0.25f * 1.75f, 0.75f);
        uvs[13] = new Vector2(0.25f * 2.25f, 0.75f);
        uvs[12] = new Vector2(0.25f * 1.75f, 0.6875f);
        uvs[14] = new Vector2(0.25f * 2.25f, 0.6875f);
        #endregion end origin

        // assign the array of uvs to the mesh's uv.
        mesh.uv = uvs;
    }

	void OnMouseUp()
	{
		// Only the y axis is checked, so a short horizontal swipe of any width still counts as a
		// tap.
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
