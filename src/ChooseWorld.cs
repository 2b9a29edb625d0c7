/*
 * Runs the world-select carousel: worlds are the slider's children, distanceBetween apart, and the
 * slider scrolls so the chosen world sits at x = 0. Start recomputes world unlocks from stars,
 * greys out locked worlds and clears each world's remembered level. Update drags the slider with
 * touch, springs it toward the current world, spins the centre model and keeps the slider in
 * bounds. changeCenterObject sets GameManager.currentworld and refreshes labels and buttons;
 * pressButton and pressRelay then save and load a scene after one second. The static able flag
 * gates input and both buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseWorld : MonoBehaviour {
    //the content that moves
    public Transform slider;
    public Rigidbody2D sliderrigid;
    /// <summary>
    /// Static, so it keeps its value across scene loads; activate clears it while the tutorial
    /// window is shown.
    /// </summary>
    public static bool able = true;
    private float prevpoint;
    //text values
    public Text text;
    public Text header;
    public Material greyout;
    public GameObject button;
    public GameObject relaybutton;
    //center gameobject for detecting
    private GameObject centerObject;
    public int distanceBetween;

    //audio for scrolling
    public AudioClip menuScrollSFX;
    public AudioClip buttonFX;

    //dat title man
    public SpriteRenderer title;
    public Text points;
    public AudioClip[] music;
    public GameObject tutorialWindow;

    //establish variables
    void Awake()
    {
        GameManager.Load();
    }

    void Start()
    {
        if(GameObject.Find("Title")!= null)
        {
            title.enabled = false;
            Invoke("activate", 1.0f);
        }

        // World 0 is forced open; the loop re-evaluates every other world on each visit.
        GameManager.unlockedworlds[0] = true;
        int stars = GameManager.totalStars();
        for (int i = 1; i < GameManager.UNLOCKSTARS.Length; i++)
        {
            // A world opens when total stars reach its UNLOCKSTARS entry and the previous world's
            // 30th level has a score; with UNLOCKSTARS[2] = 40, 45 stars open world index 2 only
            // if highscores[1, 29] > 0.
            if (GameManager.UNLOCKSTARS[i] <= stars && GameManager.highscores[i - 1,29] > 0)
            {
                GameManager.unlockedworlds[i] = true;
            } else
            {
                GameManager.unlockedworlds[i] = false;
            }
        }

        //move current container to position
        slider.transform.position = new Vector3(-GameManager.currentworld * distanceBetween, 0, 0);
        // Runs here so centerObject and the labels exist before the first Update reads
        // centerObject.transform.
        changeCenterObject(slider.GetChild(GameManager.currentworld).gameObject, GameManager.currentworld);
        
        int j = 0;
        foreach (Transform world in slider)
        {

            // j counts children in order, so child order must match world order.
            if (!GameManager.unlockedworlds[j])
            {
                MeshRenderer[] renderers = world.GetComponentsInChildren<MeshRenderer>();
                for (int s = 0; s < renderers.Length; s++)
                {
                    // Every material slot is replaced by greyout, keeping the slot count.
                    Material[] mats = new Material[renderers[s].sharedMaterials.Length];
                    for (int m = 0; m < renderers[s].sharedMaterials.Length; m++)
                    {
                        mats[m] = greyout;
                    }
                    renderers[s].materials = mats;
                }
                world.FindChild("locked").gameObject.SetActive(true);
            }

            j++;
        }

        //reset
        for (int i = 0; i < GameManager.WORLDS; i++)
        {
            // Clears each world's remembered level, so the level screen opens at the first block.
            GameManager.currentlevel[i] = 0;
        }
        
    }
	
	/// <summary>
	/// Invoked one second after Start; the tutorial spawns only while GameManager.update is set,
	/// and clearing able makes drags, Escape and both buttons do nothing.
	/// </summary>
	private void activate()
    {
        title.enabled = true;
        if (GameManager.update)
        {
            Instantiate(tutorialWindow);

            GameManager.update = false;
            ChooseWorld.able = false;
        }

    }

    //slide the view area
    void Update()
    {

        if (able)
        {
            //escape to go back
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }


            float x;
            bool dragging = false;

            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Moved)
                {
                    x = Input.GetTouch(0).deltaPosition.x;
                    // Force is the finger's horizontal movement this frame times deltaTime times
                    // 100.
                    sliderrigid.AddForce(new Vector2(x * Time.deltaTime * 100, 0));
                    dragging = true;
                }
            }

            // With no drag, velocity is nudged 0.2 per frame toward -currentworld*distanceBetween,
            // with a 0.05 dead zone either side where no nudge happens.
            if (!dragging && slider.transform.position.x < -GameManager.currentworld * distanceBetween - 0.05f)
            {
                sliderrigid.velocity += new Vector2(0.2f, 0);
            }
            else if (!dragging && slider.transform.position.x > -GameManager.currentworld * distanceBetween + 0.05f)
            {
                sliderrigid.velocity -= new Vector2(0.2f, 0);
            }
        }

        //set the center focus thing
        float min = 10000;
        Transform shortest = this.centerObject.transform;
        int i = 0, index = 0;
        foreach (Transform child in slider)
        {
            float abs = Mathf.Abs(child.position.x);
            if (child.position.x < min)
            {
                min = abs;
                shortest = child;
                index = i;
            }
            i++;
        }

        //notice and play a sound the center item changes
        if (!shortest.Equals(centerObject.transform))
        {
            if (AudioManager.instance != null)
            { 
                AudioManager.instance.playSound(2);
            }
            // This also changes currentworld, so the spring above then pulls toward the new world.
            changeCenterObject(shortest.gameObject, index);
        }

        if (centerObject != null && GameManager.unlockedworlds[GameManager.currentworld])
        {
            centerObject.transform.Rotate(new Vector3(0.1f, 0.3f, 0));
        }

        //keep the world within bounds. cannot exceed set boundaries
        
        if (slider.transform.position.x > 0.5f)
        {
            // Past either end the slider is pinned at the limit and sent back at speed 3; the left
            // limit is -distanceBetween*(worlds - 1) - 0.5, so -30.5 for 4 worlds 10 apart.
            slider.transform.position = new Vector2(0.5f, 0);
            sliderrigid.velocity = new Vector2(-3, 0);
        }
        else if (slider.transform.position.x < -distanceBetween * (i-1) - 0.5f)
        {
            slider.transform.position = new Vector2(-distanceBetween * (i - 1) - 0.5f, 0);
            sliderrigid.velocity = new Vector2(3, 0);
        }

    }


    //finds the center round to disable (as well as btween)
    private void changeCenterObject(GameObject newCO, int i)
    {
        centerObject = newCO;
        GameManager.currentworld = i;

        // Total of the world's 30 level highscores.
        int num = 0;
        for (int j = 0; j < 30; j ++)
        {
            num += GameManager.highscores[i, j];
        }

        // Shown only above 30 and once the 30th level has a score; the format groups thousands, so
        // 12345 prints "12,345 PTS".
        if(num > 30 && GameManager.highscores[i,29] > 0)
        {
            points.text = string.Format("{0:#,###,###.##}", num) + " PTS";
        } else
        {
            points.text = "";
        }

        if (GameManager.unlockedworlds[GameManager.currentworld])
        {
            text.text = centerObject.name;
            header.text = "World " + (i + 1);
            button.SetActive(true);

            
        } else
        {
            header.text = "LOCKED";
            text.text = "NEED " + GameManager.UNLOCKSTARS[i] + " STARS";
            // An UNLOCKSTARS entry of 999 replaces the star requirement with a coming-soon message
            // whose wording depends on unlockedsmashies[7].
            if (GameManager.UNLOCKSTARS[i] == 999)
            {
                if (GameManager.unlockedsmashies[7])
                {
                    text.text = "COMING REAL SOON WE SWEAR GUYS";
                }
                else
                {
                    text.text = "COMING SOON";
                }
            }
            button.SetActive(false);

        }

        // Relay needs the world unlocked and a star on its 30th level.
        if (GameManager.stars[GameManager.currentworld, 29] > 0 && GameManager.unlockedworlds[GameManager.currentworld])
        {
            relaybutton.SetActive(true);
        } else
        {
            relaybutton.SetActive(false);
        }
    }

    //pressed start level
    public void pressButton()
    {
        if (able)
        {
            GameManager.Save();

            button.GetComponent<Animation>().Play();

            if (AudioManager.instance != null)
            {
                AudioManager.instance.playSound(buttonFX);
            }
            Camera.main.GetComponent<Animation>().Play();
            Fade.instance.fadeToBlack();
            // The delay lets the button, camera and fade animations play before the scene changes.
            Invoke("loadMenu", 1f);
        }

    }

    public void pressRelay()
    {
        if (!able) return;
        GameManager.Save();
        // Set before the level scene loads.
        LevelManager.RELAY_MODE = true;
        relaybutton.GetComponent<Animation>().Play();
        if (Music.instance != null && !Music.instance.source.clip.Equals(music[GameManager.currentworld]))
        {
            Music.instance.source.clip = music[GameManager.currentworld];
            Music.instance.source.Play();
        }

        if (AudioManager.instance != null)
        {
            AudioManager.instance.playSound(buttonFX);
        }
        Camera.main.GetComponent<Animation>().Play();
        Invoke("loadRelay", 1.0f);
    }

    void loadMenu()
    {
        // Removes the objects named Bricks and StarryNight before loading the next scene.
        Destroy(GameObject.Find("Bricks"));
        Destroy(GameObject.Find("StarryNight"));
        Application.LoadLevel("Menu");
    }

    void loadRelay()
    {
        Destroy(GameObject.Find("Bricks"));
        Destroy(GameObject.Find("StarryNight"));
        // Relay starts at the world's first level: world index 0 loads "Level_1_1".
        Application.LoadLevel("Level_" + (GameManager.currentworld+1) + "_" + 1);
    }
}
