/*
 * Handles a fired arrow, which removes itself 1.5 seconds after spawning or on its first
 * collision, whichever comes first. Hitting a Predador, Presa or Sacred animal stops the animal,
 * starts its death animation and sound, and destroys it one second later. Presa hits raise the
 * score and Sacred hits lower the hp. Both counters are held on the hunter's CharacterMovement,
 * whose Update reacts to them.
 */
using UnityEngine;
using System.Collections;

public class ArrowScript : MonoBehaviour
{
    CharacterMovement characterMovementScript;
    
    void Awake()
    {
        // This is cached at spawn so that hits can update the hunter's counters and their text
        // labels.
        characterMovementScript = GameObject.Find("Hunter").GetComponent<CharacterMovement>();
        StartCoroutine(WaitAndDestroy(1.5f));
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Predador")
        {
            Rigidbody2D rb = col.gameObject.GetComponent<Rigidbody2D>();
            rb.velocity = Vector2.zero;
            Animator animator = col.gameObject.GetComponent<Animator>();
            animator.SetTrigger("IsDead");
            GameObject somPredadorMorreObject = GameObject.Find("PredadorMorre");
            AudioSource somPredadorMorre = somPredadorMorreObject.GetComponent<AudioSource>();
            somPredadorMorre.Play();
            // The one second delay leaves time for the death animation before the animal is
            // removed.
            Destroy(col.gameObject, 1.0f);

        }
        if (col.gameObject.tag == "Presa")
        {
            Rigidbody2D rb = col.gameObject.GetComponent<Rigidbody2D>();
            rb.velocity = Vector2.zero;
            Animator animator = col.gameObject.GetComponent<Animator>();
            animator.SetTrigger("IsDead");
            GameObject somPresaMorreObject = GameObject.Find("PresaMorre");
            AudioSource somPresaMorre = somPresaMorreObject.GetComponent<AudioSource>();
            somPresaMorre.Play();
            Destroy(col.gameObject, 1.0f);
            // The score and its label change together, and CharacterMovement loads the victory
            // scene once the score reaches 5.
            characterMovementScript.score++;
            characterMovementScript.scoreText.text = characterMovementScript.score.ToString();
        }
        if (col.gameObject.tag == "Sacred")
        {
            Rigidbody2D rb = col.gameObject.GetComponent<Rigidbody2D>();
            rb.velocity = Vector2.zero;
            Animator animator = col.gameObject.GetComponent<Animator>();
            animator.SetTrigger("IsDead");
            GameObject somSagradoMorreObject = GameObject.Find("SagradoMorre");
            AudioSource somSagradoMorre = somSagradoMorreObject.GetComponent<AudioSource>();
            somSagradoMorre.Play();
            Destroy(col.gameObject, 1.0f);
            // This decrement can reach the hp of 0 that makes CharacterMovement load the game over
            // scene.
            characterMovementScript.hp--;
            characterMovementScript.hpText.text = characterMovementScript.hp.ToString();
        }
        // Any collision ends the arrow, including objects with none of these tags.
        Destroy(gameObject);
    }

    IEnumerator WaitAndDestroy(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Destroy(gameObject);
    }

}
