/*
 * Moves an animal on its 2D rigidbody and reacts to the hunter and to collisions. Start caches the
 * rigidbody, the animator, the Hunter object and two music sources. Each frame, Update chooses a
 * velocity: a random step every three seconds, or a chase toward the hunter for a Predador within
 * 20 units. It then sets facing, the running animation and collider width from that velocity.
 * Collisions reverse, destroy or disable the animal, depending on what it hits.
 */
using UnityEngine;

public class AnimalMovement : MonoBehaviour
{   
    Rigidbody2D animalRigidbody;
    private float changeDirectionInterval = 3.0f;
    private float lastChangeTime;
    private float animalSpeed = 3.0f;         // speed
    private float animalEngagedSpeed = 6.0f; // engaged speed
    private int RandomNumber;
    private Vector2 animalToHunterVector;
    private GameObject hunter;
    /// <summary>
    /// This is set once a Predador comes within range, and nothing in this class clears it, so the
    /// chase and the music swap repeat every frame after that.
    /// </summary>
    private bool predatorIsEngaged;
    private GameObject musicaNormalGameObject;
    private GameObject musicaPredadorGameObject;
    private AudioSource musicaNormal;
    private AudioSource musicaPredador;
    private Animator animalAnimator;

    // Use this for initialization
    void Start()
    {
        animalRigidbody = GetComponent<Rigidbody2D>();
        hunter = GameObject.Find("Hunter");
        musicaNormalGameObject = GameObject.Find("MusicaNormal");
        musicaPredadorGameObject = GameObject.Find("MusicaPredador");
        musicaNormal = musicaNormalGameObject.GetComponent<AudioSource> ();
        musicaPredador = musicaPredadorGameObject.GetComponent<AudioSource>();
        animalAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // This points from the animal to the hunter; its length is the range tested below and its
        // direction is the chase heading.
        animalToHunterVector = hunter.transform.position - transform.position;       

        if (this.gameObject.tag == "Predador" && (animalToHunterVector.magnitude < 20))
        {
            predatorIsEngaged = true;
        }
        
        // Predators face the opposite way from Presa and Sacred animals: x scale is 1 when a
        // predator moves right and -1 when one of the others does. With zero horizontal speed the
        // last scale is kept.
        if (animalRigidbody.velocity.x > 0 && this.gameObject.tag == "Predador")
        {
            transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        else if (animalRigidbody.velocity.x < 0 && this.gameObject.tag == "Predador")
        {
            transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        }
        if (animalRigidbody.velocity.x > 0 && this.gameObject.tag == "Presa")
        {
            transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        }
        else if (animalRigidbody.velocity.x < 0 && this.gameObject.tag == "Presa")
        {
            transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        if (animalRigidbody.velocity.x > 0 && this.gameObject.tag == "Sacred")
        {
            transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        }
        else if (animalRigidbody.velocity.x < 0 && this.gameObject.tag == "Sacred")
        {
            transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        //se predador nao esta engajado
        if (!predatorIsEngaged)
        {
            // Real time keeps running while Time.timeScale is 0, so this three second timer also
            // advances during a pause.
            if (Time.realtimeSinceStartup > lastChangeTime + changeDirectionInterval)
            {
                lastChangeTime = Time.realtimeSinceStartup;       //Save current time
                
                // The integer upper bound is exclusive, so the result is 1 to 5, each with a one
                // in five chance; 5 stops the animal.
                RandomNumber = Random.Range(1, 6);
                
                switch (RandomNumber)
                {
                    case 1:
                        animalRigidbody.velocity = Vector2.up * animalSpeed;
                        break;
                    case 2:
                        animalRigidbody.velocity = Vector2.down * animalSpeed;
                        break;
                    case 3:
                        animalRigidbody.velocity = Vector2.right * animalSpeed;
                        break;
                    case 4:
                        animalRigidbody.velocity = Vector2.left * animalSpeed;
                        break;
                    case 5:
                        animalRigidbody.velocity = Vector2.zero;
                        break;
                }
            }
        }
        
        else //predador engajado
        {
            // Example: the hunter 8 units right and 6 up gives (8, 6), length 10, inside the range
            // of 20, so the predator moves at (4.8, 3.6), speed 6.
            animalRigidbody.velocity = animalToHunterVector.normalized * animalEngagedSpeed;
            musicaNormal.volume = 0;
            musicaPredador.volume = 0.5f;
        }

        // Idle animals get the narrower box and moving ones the wider box, matching the IsRunning
        // state set alongside.
        if (animalRigidbody.velocity == Vector2.zero)
        {
            animalAnimator.SetBool("IsRunning", false);
            BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
            boxCollider.size = new Vector2(3.09f, 4.94f);
        }
        else
        {
            animalAnimator.SetBool("IsRunning", true);
            BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
            boxCollider.size = new Vector2(10.84f, 4.94f);
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "MapLimit")
        {
            // A wanderer keeps this reversed heading until its next timed change, while an engaged
            // predator is aimed back at the hunter next frame.
            animalRigidbody.velocity = animalRigidbody.velocity * -1;
        }
        if(col.gameObject.tag == "Predador" || col.gameObject.tag == "Presa" || col.gameObject.tag == "Sacred")
        {
            animalRigidbody.velocity = animalRigidbody.velocity * -1;
        }
        if (col.gameObject.tag == "Obstacle")
        {
            Destroy(gameObject);
        }
        // Disabling the component stops Update, so the animal stops choosing velocities; the music
        // check below still runs in this same call.
        if (col.gameObject.tag == "Seta")
        {
            enabled = false;
        }
        if(col.gameObject.tag == "Seta" && this.gameObject.tag == "Predador")
        {
            musicaNormal.volume = 0.5f;
            musicaPredador.volume = 0f;
        }
    }
}
