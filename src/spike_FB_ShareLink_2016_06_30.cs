/*
 * On start, initializes the Facebook SDK, then a coroutine waits five seconds and passes a store
 * link, an image link and two empty strings to socialFb.shareLink.
 */
using UnityEngine;
using System.Collections;
using XB_MCMAPS;
using Facebook.Unity;
public class spike_FB_ShareLink_2016_06_30 : MonoBehaviour{


	void Start () {

        Debug.LogError("naptin yaa hacii");

        FB.Init();
        // The coroutine starts only after FB.Init is called.
        StartCoroutine(wait7Sec());


    }

    private void Update()
    {
    }

    IEnumerator wait7Sec()
    {


        Debug.LogError("yeni basliyoz ...");
        // WaitForSeconds counts scaled game time.
        yield return new WaitForSeconds(5);

        Debug.LogError("7 seconds gecti ...");

        socialFb.shareLink("https://play.google.com/store/apps/details?id=net.zaldetor.mcmaps",
           "https://lh3.googleusercontent.com/YU9zPmtNLOufFMFkxnzFTcToiG7QQXPjEeVzpgrJ_4GVTerTVESurahZpGujps86FHE",
        string.Empty,
        string.Empty);

    }
   
}
