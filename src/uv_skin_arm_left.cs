/*
 * Remaps the UVs of this object's 24-vertex box mesh so that each of its six faces shows one
 * rectangle of the material's texture, inside u 0.625 to 0.875 and v 0 to 0.5. It also reports
 * quick taps on the object to list_skins. Start runs once: it reads the UV array, overwrites
 * indices 0 to 23 and writes the array back. OnMouseUp passes this GameObject to skinDetailShow
 * only when the release comes soon after, and close to, the press that list_skins recorded.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class uv_skin_arm_left : MonoBehaviour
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
        uvs[3] = new Vector2(0.5f * 1.375f, 0.375f);
        // East face: u runs 0.6875 to 0.75 (0.5 × 1.375, 0.5 × 1.5) and v runs 0 to 0.375. Here
        // indices 3 and 1 take the smaller u, and swapping any pair flips the picture on that
        // face.
        uvs[2] = new Vector2(0.5f *1.5f, 0.375f);
        uvs[1] = new Vector2(0.5f * 1.375f, 0);
        uvs[0] = new Vector2(0.5f * 1.5f, 0);
        // north ==== ok
        uvs[10] = new Vector2(0.5f *1.625f, 0.375f);
        uvs[11] = new Vector2(0.5f *1.75f, 0.375f);
        uvs[6] = new Vector2(0.5f *1.625f, 0);
        uvs[7] = new Vector2(0.5f *1.75f, 0);
        // Right ==== ok
        uvs[21] = new Vector2(0.5f *1.5f, 0.375f);
        uvs[22] = new Vector2(0.5f *1.625f, 0.375f);
        uvs[20] = new Vector2(0.5f *1.5f, 0);
        uvs[23] = new Vector2(0.5f *1.625f, 0);
        // South ==== ok
        uvs[17] = new Vector2(0.5f *1.25f, 0.375f);
        uvs[18] = new Vector2(0.5f *1.375f, 0.375f);
        uvs[16] = new Vector2(0.5f *1.25f, 0);
        uvs[19] = new Vector2(0.5f *1.375f, 0);
        // Top ==== ok
        uvs[4] = new Vector2(0.5f *1.375f, 0.5f);
        uvs[5] = new Vector2(0.5f * 1.5f, 0.5f);
        uvs[8] = new Vector2(0.5f * 1.375f, 0.375f);
        uvs[9] = new Vector2(0.5f * 1.5f, 0.375f);
        // Bottom
        uvs[15] = new Vector2(0.5f * 1.5f, 0.5f);
        uvs[13] = new Vector2(0.5f * 1.625f, 0.5f);
        uvs[12] = new Vector2(0.5f * 1.5f, 0.375f);
        uvs[14] = new Vector2(0.5f * 1.625f, 0.375f);

        #endregion end origin

        // assign the array of uvs to the mesh's uv.
        mesh.uv = uvs;
    }

	void OnMouseUp()
	{
		// A tap needs under 0.25 s since timerTouchStart and under 60 pixels of vertical pointer
		// travel from worldStartPoint0.y. A release 0.2 s after the press but 80 pixels away shows
		// nothing.
		if (Time.time - GameObject.Find ("skin_inapp").GetComponent<list_skins> ().timerTouchStart < 0.25f) 
		{
			if (Mathf.Abs(Input.mousePosition.y - GameObject.Find ("skin_inapp").GetComponent<list_skins> ().worldStartPoint0.y) < 60)
			{
				Vector3 pos = transform.parent.position;
				Texture2D tex = GetComponent<Renderer>().material.mainTexture as Texture2D;
				GameObject parent = transform.parent.gameObject;
				GameObject ob = transform.gameObject;

				GameObject.Find ("skin_inapp").GetComponent<list_skins> ().skinDetailShow (ob);
		}}		
	}
}
