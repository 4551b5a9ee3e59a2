/*
 * Controls the hunter: arrow keys steer its rigidbody, and the left mouse button fires arrows
 * while ammo lasts. It owns the hp and score counters that ArrowScript also changes. Each frame it
 * checks them, loading the game over scene at hp 0 or the victory scene at score 5. The ammo, hp
 * and score labels are rewritten whenever those values change.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterMovement : MonoBehaviour
{
    Rigidbody2D characterRigidbody;
    private float speed = 10.0f;
    public GameObject arrow;
    public GameObject bow;
    private float arrowSpeed = 50.0f;
    Rigidbody2D arrowRigidbody;
    public GameObject arrowAmmoGameObject;
    public Text arrowAmmoText;
    private int arrowAmmo = 10;
    public GameObject hpGameObject;
    public Text hpText;
    public int hp = 3;
    public int score = 0;
    public GameObject scoreGameObject;
    public Text scoreText;
    private AudioSource somCorrer;
    private GameObject semSetasObject;
    private AudioSource setaSemSetas;
    private Animator hunterAnimator;

    void Start()
    {
        Time.timeScale = 1;
        characterRigidbody = GetComponent<Rigidbody2D>();
        arrowAmmoText = arrowAmmoGameObject.GetComponent<Text>();
        hpText = hpGameObject.GetComponent<Text>();
        scoreText = scoreGameObject.GetComponent<Text>();
        somCorrer = GetComponent<AudioSource>();
        setaSemSetas = GetComponentInChildren<AudioSource>();
        semSetasObject = GameObject.Find("SemSetas");
        setaSemSetas = semSetasObject.GetComponent<AudioSource> ();
        hunterAnimator = GetComponent<Animator>();
    }

    void Update()
    {
        
        if (characterRigidbody.velocity != Vector2.zero)
        {
            somCorrer.volume = 1;
        }

        if (Input.GetKey("up"))
        {
            // Each held key adds a unit step to the current velocity and rescales the result to
            // speed 10. From rest, pressing up gives (0, 10), while a newly pressed key turns an
            // existing heading gradually rather than at once.
            characterRigidbody.velocity = (characterRigidbody.velocity + Vector2.up).normalized * speed;
        }
        if (Input.GetKey("down"))
        {
            characterRigidbody.velocity = (characterRigidbody.velocity + Vector2.down).normalized * speed;
        }
        if (Input.GetKey("right"))
        {
            characterRigidbody.velocity = (characterRigidbody.velocity + Vector2.right).normalized * speed;
            transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        if (Input.GetKey("left"))
        {
            characterRigidbody.velocity = (characterRigidbody.velocity + Vector2.left).normalized * speed;
            transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        }        
        // With no arrow key held, the hunter stops at once and the running sound is muted; any
        // later frame that starts with velocity raises it again.
        if (!Input.GetKey("up") && !Input.GetKey("down") && !Input.GetKey("left") && !Input.GetKey("right"))
        {
            characterRigidbody.velocity = Vector2.zero;
            somCorrer.volume = 0;
        }

        // Firing needs ammo and an unpaused game, since ButtonManager pauses by setting
        // Time.timeScale to 0.
        if (Input.GetMouseButtonDown(0) && arrowAmmo > 0 && Time.timeScale == 1) {
            hunterAnimator.SetTrigger("shootTrigger");
            Vector3 direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
            direction.Normalize();
            // This is the aim angle in degrees. Aiming straight up gives 90, so the bow is rotated
            // 90 and the arrow 0; the arrow is always 90 degrees less than the bow.
            float rotateZ = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            Instantiate(bow, transform.position, Quaternion.Euler(0, 0, rotateZ));
            GameObject temArrow = Instantiate(arrow, transform.position, Quaternion.Euler(0, 0, rotateZ-90.0f));
            arrowRigidbody = temArrow.GetComponent<Rigidbody2D>();
            // The arrow flies along the aim at speed 50 until ArrowScript removes it.
            arrowRigidbody.velocity = direction * arrowSpeed;
            arrowAmmo--;
            arrowAmmoText.text = arrowAmmo.ToString();

        }
            
        else if (Input.GetMouseButtonDown(0) && arrowAmmo == 0)
        {
            Vector3 direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
            direction.Normalize();
            float rotateZ = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            Instantiate(bow, transform.position, Quaternion.Euler(0, 0, rotateZ));
            hunterAnimator.SetTrigger("shootTrigger");
            // With no ammo, a click still shows the bow and the shoot animation but only plays the
            // empty sound.
            setaSemSetas.Play();
        }

        // This is checked every frame; hp falls on predator contact here and on Sacred arrow hits
        // in ArrowScript.
        if(hp == 0)
        {
            Application.LoadLevel("cenaGameOver");
        }
        //animacoes de correr
        if (characterRigidbody.velocity == Vector2.zero)
        {
            hunterAnimator.SetBool("IsRunning", false);
        }
        else
        {
            hunterAnimator.SetBool("IsRunning", true);
        }
        //ganhou
        if (score == 5)
        {
            Application.LoadLevel("cenaVitoria");
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "ArrowAmmo")
        {            
            // Each pickup adds three arrows and is destroyed so that it counts once.
            arrowAmmo += 3;
            arrowAmmoText.text = arrowAmmo.ToString();
            Destroy(col.gameObject);
        }
    }
    void OnCollisionEnter2D(Collision2D col)
	{
		// A predator touching the hunter is destroyed and costs one hp.
		if (col.gameObject.tag == "Predador") 
		{
            Destroy(col.gameObject);
            hp = hp - 1;
            hpText.text = hp.ToString();
		}
        
	}
}
