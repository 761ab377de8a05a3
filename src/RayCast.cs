/*
 * Each frame a forward ray sets the crosshair colour and hand icon from the tag of what it hits,
 * and that hit is stored in a field so HandClick can act on it later. Clicking a Key hides it and
 * counts it, and clicking a simple door plays its two-leaf animation with door audio that switches
 * off five seconds later. The complete or final door plays once, then calls hospitalcomplete. The
 * Complete tag starts an animation on dropn, then calls Complete, which checks the key count
 * against the level number read from PlayerPrefs in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Each frame a ray is cast from this object along its forward axis, and HandClick acts on what the
/// latest ray hit, if anything.
/// </summary>
public class RayCast : MonoBehaviour
{
    public Image crossair;
    Ray ray;
    /// <summary>
    /// Written by every Update raycast and read by HandClick, so a click acts on the most recent
    /// ray result rather than casting a new ray.
    /// </summary>
    RaycastHit hit;
    public GameObject dropn;
    public GameObject myobj;
    /// <summary>
    /// Set only by completedoor and never cleared here, so the CompleteDoor and finaldoor clicks
    /// can trigger completion only once.
    /// </summary>
    bool completeDoorCheck;
    public GameObject L1_RoomGranny,L2_RoomGranny,L3_RoomGranny,L4_RoomGranny,LobbyGranny;
    public AudioSource dooropen,TableFall,Bedsound;
    public GameObject CompleteDOr;
    /// <summary>
    /// Raised by one for each Key clicked; Complete needs it to equal levelNo exactly.
    /// </summary>
    public int keycount;
    public Text keyscount;

    public GameObject Hand;

    int levelNo;
    int levelNo2;
    /// <summary>
    /// Maximum ray length passed to Physics.Raycast, in world units.
    /// </summary>
    float range = 10;
    // Use this for initialization
    void Start()
    {

        // PlayerPrefs.GetInt returns 0 for a missing key, and no branch in Complete matches 0.
        levelNo = PlayerPrefs.GetInt("LevelNo");

        // Read only by hospitalcomplete, where values 1 to 5 all lead to the same onComplete2
        // call.
        levelNo2 = PlayerPrefs.GetInt("LevelNo2");

        completeDoorCheck = false;
        keycount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Rebuilt every frame from this object's current position and forward axis, so the ray
        // follows the object as it moves and turns.
        ray = new Ray(gameObject.transform.position, transform.forward);

        if (Physics.Raycast(ray, out hit, range))
        {

            // The tag checks are separate ifs. Untagged resets the crosshair to white and hides
            // the hand, and each listed tag turns it red. Any other tag, or a frame where the ray
            // misses, leaves the last colour and hand state in place.
            if (hit.transform.tag == "Untagged")
            {
                crossair.color = Color.white;
                Hand.SetActive(false);
            }
            if (hit.transform.tag == "Key")
            {
                crossair.color = Color.red;
                Hand.SetActive(true);

            }
            if (hit.transform.tag == "simpledoor")
            {

                crossair.color = Color.red;
                Hand.SetActive(true);

            }
            if (hit.transform.tag == "simpledoor1")
            {
                crossair.color = Color.red;
                Hand.SetActive(true);

            }
            if (hit.transform.tag == "simpledoor2")
            {

                crossair.color = Color.red;
                Hand.SetActive(true);

            }
            if (hit.transform.tag == "simpledoor3")
            {
                crossair.color = Color.red;
                Hand.SetActive(true);

            }
            if (hit.transform.tag == "simpledoor4")
            {
                crossair.color = Color.red;
                Hand.SetActive(true);

            }
            if (hit.transform.tag == "CompleteDoor")
            {
                crossair.color = Color.red;
                Hand.SetActive(true);
            }
            if (hit.transform.tag == "finaldoor")
            {
                crossair.color = Color.red;
                Hand.SetActive(true);
            }
            if (hit.transform.tag == "Complete")
            {
                crossair.color = Color.red;
                Hand.SetActive(true);

            }
        }
    }
    public void HandClick()
    {
        // Guards clicks made when the stored hit has no transform, such as before any ray has hit.
        if (hit.transform == null) return;
        // CompleteDoor and finaldoor both lead to completedoor, and completeDoorCheck lets only
        // the first such click through.
        if (hit.transform.tag == "CompleteDoor" && completeDoorCheck==false)
        {
            crossair.color = Color.white;
            Hand.SetActive(false);
            completedoor();
        }
        if (hit.transform.tag == "finaldoor" && completeDoorCheck == false)
        {
            crossair.color = Color.white;
            Hand.SetActive(false);
            completedoor();
        }
        if (hit.transform.tag == "Key")
        {
            crossair.color = Color.white;
            Hand.SetActive(false);
            // Deactivating the key stops later rays from hitting it, so it cannot be counted
            // twice. Collecting a third key, for example, sets keycount to 3 and the label to "3".
            hit.transform.gameObject.SetActive(false);
            keycount += 1;
            keyscount.text = keycount.ToString();
        }
        if (hit.transform.tag == "simpledoor")
        {
            // Each simpledoorN tag is paired with the tag dN. FindGameObjectWithTag returns one
            // object per tag, and its two leaves play R1_Left and R1_Right.
            GameObject.FindGameObjectWithTag("simpledoor").GetComponent<Animation>().Play("R1_Left");
            GameObject.FindGameObjectWithTag("d").GetComponent<Animation>().Play("R1_Right");
            GameObject.FindGameObjectWithTag("dooraudio").GetComponent<AudioSource>().enabled = true;

            // Cancelling before invoking restarts the five-second timer. With clicks three seconds
            // apart, the audio stays on until five seconds after the second click.
            CancelInvoke("musicoff");
            Invoke("musicoff", 5f);

        }
        if (hit.transform.tag == "simpledoor1")
        {
            GameObject.FindGameObjectWithTag("simpledoor1").GetComponent<Animation>().Play("R1_Left");
            GameObject.FindGameObjectWithTag("d1").GetComponent<Animation>().Play("R1_Right");
            GameObject.FindGameObjectWithTag("dooraudio").GetComponent<AudioSource>().enabled = true;

            CancelInvoke("musicoff");
            Invoke("musicoff", 5f);
        }
        if (hit.transform.tag == "simpledoor2")
        {
            GameObject.FindGameObjectWithTag("simpledoor2").GetComponent<Animation>().Play("R1_Left");
            GameObject.FindGameObjectWithTag("d2").GetComponent<Animation>().Play("R1_Right");
            GameObject.FindGameObjectWithTag("dooraudio").GetComponent<AudioSource>().enabled = true;

            CancelInvoke("musicoff");
            Invoke("musicoff", 5f);

        }
        if (hit.transform.tag == "simpledoor3")
        {
            GameObject.FindGameObjectWithTag("simpledoor3").GetComponent<Animation>().Play("R1_Left");
            GameObject.FindGameObjectWithTag("d3").GetComponent<Animation>().Play("R1_Right");
            GameObject.FindGameObjectWithTag("dooraudio").GetComponent<AudioSource>().enabled = true;

            CancelInvoke("musicoff");
            Invoke("musicoff", 5f);

        }
        if (hit.transform.tag == "simpledoor4")
        {
            GameObject.FindGameObjectWithTag("simpledoor4").GetComponent<Animation>().Play("R1_Left");
            GameObject.FindGameObjectWithTag("d4").GetComponent<Animation>().Play("R1_Right");
            GameObject.FindGameObjectWithTag("dooraudio").GetComponent<AudioSource>().enabled = true;

            CancelInvoke("musicoff");
            Invoke("musicoff", 5f);

        }
        if (hit.transform.tag == "Complete")
        {

            Debug.Log("hlo opn");
            // Enabling the Animator and AudioSource starts dropn's sequence, and Complete runs
            // five seconds later.
            dropn.GetComponent<Animator>().enabled = true;
            dropn.GetComponent<AudioSource>().enabled = true;

            Invoke("Complete", 5f);
        }


    }
    /// <summary>
    /// Sets the flag first, then opens the finaldoor and f pair and cancels any pending musicoff so
    /// the door audio keeps playing until hospitalcomplete disables it.
    /// </summary>
    void completedoor()
    {
        completeDoorCheck = true;
        GameObject.FindGameObjectWithTag("finaldoor").GetComponent<Animation>().Play("R1_Left");
        GameObject.FindGameObjectWithTag("f").GetComponent<Animation>().Play("R1_Right");
        GameObject.FindGameObjectWithTag("dooraudio").GetComponent<AudioSource>().enabled = true;
        CancelInvoke("musicoff");
        Invoke("hospitalcomplete", 5f);
    }
    void musicoff()
    {
        GameObject.FindGameObjectWithTag("dooraudio").GetComponent<AudioSource>().enabled = false;
    }
    /// <summary>
    /// Turns the door audio off, then calls onComplete2 when levelNo2 is between 1 and 5; any other
    /// value only turns the audio off.
    /// </summary>
    public void hospitalcomplete()
    {
        Debug.Log("off music");
        GameObject.FindGameObjectWithTag("dooraudio").GetComponent<AudioSource>().enabled = false;
        if (levelNo2 == 1)
        {
            GameManager.instance.onComplete2();
        }
        if (levelNo2 == 2)
        {
            GameManager.instance.onComplete2();

        }
        if (levelNo2 == 3)
        {
            GameManager.instance.onComplete2();

        }
        if (levelNo2 == 4)
        {
            GameManager.instance.onComplete2();

        }
        if (levelNo2 == 5)
        {
            GameManager.instance.onComplete2();

        }
    }
    /// <summary>
    /// Completion needs keycount to equal levelNo, for levels 1 to 10. With levelNo 3, three keys
    /// call onComplete, while two or four keys do nothing.
    /// </summary>
    void Complete()
    {
        
        if (levelNo == 1 && keycount == 1)
        {
            GameManager.instance.onComplete();
            
        }
        if (levelNo == 2 && keycount == 2)
        {
            GameManager.instance.onComplete();

        }
        if (levelNo == 3 && keycount == 3)
        {
            GameManager.instance.onComplete();

        }
        if (levelNo == 4 && keycount == 4)
        {
            GameManager.instance.onComplete();

        }
        if (levelNo == 5 && keycount == 5)
        {
            GameManager.instance.onComplete();

        }
        if (levelNo == 6 && keycount == 6)
        {
            GameManager.instance.onComplete();

        }
        if (levelNo == 7 && keycount == 7)
        {
            GameManager.instance.onComplete();

        }
        if (levelNo == 8 && keycount == 8)
        {
            GameManager.instance.onComplete();

        }
        if (levelNo == 9 && keycount == 9)
        {
            GameManager.instance.onComplete();

        }
        if (levelNo == 10 && keycount == 10)
        {
            GameManager.instance.onComplete();

        }
    }
}
