/*
 * Runs the tutorial sequence: when the player's load flag fires, it spawns a tutorial area and
 * starts the canvas animation. It then latches each input step in order and copies those flags
 * into the Animator every physics step. Once the end animation reaches its off state, it sets
 * CoverShow, which ShowCover reads to fade the end cover in. When that cover's alpha passes 1.5,
 * the scene reloads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialGen : MonoBehaviour
{
	public GameObject TutorialAreaObj;
	private GameObject PlayArea1;
	private GameObject PlayArea2;
	private GameObject Canv;
	private Animator CanvAnimator;
	public bool lpress;
	public bool rpress;
	public bool upress;
	public bool uhold;
    public bool endAnim;

    // Start is called before the first frame update
    void Start()
    {
        Canv = GameObject.Find("Canvas");
        CanvAnimator = Canv.GetComponent<Animator>();
        PlayArea2 = GameObject.Find("Area2");
    }

    void FixedUpdate()
    {
        if (GameObject.Find("Player").GetComponent<PlayerLoad>().LoadArea)
        {
			CanvAnimator.SetBool("BeginTutorial", true);

            // Clearing LoadArea here makes the spawn run once per request.
            GameObject.Find("Player").GetComponent<PlayerLoad>().LoadArea = false;
            if (PlayArea1 != null)
            {
                Destroy(PlayArea1);
            }
            // The new area sits 125 units right of the current Area2, so x 250 gives 375.
            Instantiate(TutorialAreaObj, new Vector3(PlayArea2.transform.position.x + 125, 0, 0), Quaternion.identity);
            PlayArea2 = GameObject.Find("TutorialTileArea(Clone)");
            PlayArea1 = GameObject.Find("Area2");

            // Renaming makes the next spawn build off this new area and destroy the older one as
            // Area1.
            PlayArea1.name = "Area1";
            PlayArea2.name = "Area2";
            //Create the tutorial are and instantiate it
        }

        if (CanvAnimator.GetBool("BeginTutorial"))
        {
            if (GameObject.Find("Player").GetComponent<PlayerController>().lpress)
			{
				lpress = true;
			}
			if (GameObject.Find("Player").GetComponent<PlayerController>().rpress)
			{
				rpress = true;
			}
			// Up only counts after both left and right, and each flag stays true once set.
			if (GameObject.Find("Player").GetComponent<PlayerController>().upress && lpress && rpress)
			{
				upress = true;
			}
			if (GameObject.Find("Player").GetComponent<PlayerController>().uhold && upress)
			{
                if (CanvAnimator.GetCurrentAnimatorStateInfo(0).IsName("HoldUpAnim"))
                {
                    uhold = true;
                }
			}

			if (CanvAnimator.GetCurrentAnimatorStateInfo(0).IsName("EndTutorialAnim"))
			{
				endAnim = true;
			}

			if (endAnim)
			{
				// CoverShow is set only after EndTutorialAnim was seen and the animator then
				// reaches TutorialOffAnim.
				if (CanvAnimator.GetCurrentAnimatorStateInfo(0).IsName("TutorialOffAnim"))
				{
					GameObject.Find("Player").GetComponent<PlayerController>().CoverShow = true;
					endAnim = false;
				}
			}
		}

        // ShowCover adds 0.015 alpha per step, so this takes about 100 steps of fading.
        if (GameObject.Find("EndCover").GetComponent<ShowCover>().AlphaLvl > 1.5f)
        {
                SceneManager.LoadScene("SampleScene"); //Play this scene
        }

        CanvAnimator.SetBool("LeftPress", lpress);
		CanvAnimator.SetBool("RightPress", rpress);
		CanvAnimator.SetBool("UpPress", upress);
		CanvAnimator.SetBool("UpHold", uhold);
		CanvAnimator.SetBool("EndTutorial", endAnim);
	}
}
