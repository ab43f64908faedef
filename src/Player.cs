/*
 * Moves the player from raw input axes and keeps the camera, walls and spawner following it in x.
 * Touching a Hazard-tagged trigger removes that hazard, shows a short flash and costs one of three
 * lives, swapping sprites at two and one and reloading scene 0 at zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    public Transform walls;
    public Transform spawner;
    public Sprite turt2Life;
    public Sprite turt1Life;
    public Sprite bottom2Life;
    public Sprite bottom1Life;
    public SpriteRenderer bSprite;
    public GameObject flash;

    public float horizontalSpeed = 0.7f;
    public float verticalSpeed = 0.7f;
    public float rotateSpeed = 80f;    

    [Range(0f, 0.3f)]
    public float flashDuration = 0.1f;

    private SpriteRenderer spriteRenderer;
    private Rigidbody rb;
    private Quaternion newRotation;
    private float startingXRotation;
    private int life = 3;
    private Coroutine flashRoutine;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        startingXRotation = transform.rotation.eulerAngles.x;
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        // Raw axes are -1, 0 or 1, so speed snaps with no easing; z velocity stays zero.
        rb.velocity = new Vector3(horizontalSpeed * Input.GetAxisRaw("Horizontal"), verticalSpeed * Input.GetAxisRaw("Vertical"), 0);
        // Full right input aims for a 60 degree tilt past the starting x angle; RotateTowards
        // limits the turn to rotateSpeed degrees per second.
        newRotation = Quaternion.Euler(60 * Input.GetAxisRaw("Horizontal") + startingXRotation, 90, 90);
        transform.rotation = Quaternion.RotateTowards(transform.rotation, newRotation, Time.deltaTime * rotateSpeed);

        // Keeps the camera within 0.1 units of the player in x, so it moves only once the player
        // drifts past that margin.
        Camera.main.transform.position = new Vector3(Mathf.Clamp(Camera.main.transform.position.x, transform.position.x - 0.1f, transform.position.x + 0.1f), Camera.main.transform.position.y, Camera.main.transform.position.z);
        walls.position = new Vector3(transform.position.x, walls.position.y, walls.position.z);
        spawner.position = new Vector3(transform.position.x, spawner.position.y, spawner.position.z);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Hazard"))
        {

            // Same group rule as Hazard: a Hazard-tagged parent is removed as a whole.
            if(other.transform.parent && other.transform.parent.CompareTag("Hazard"))
            {
                Destroy(other.transform.parent.gameObject);
            }
            else
            {
                Destroy(other.gameObject);    
            }

            // Stopping the running flash first keeps an older coroutine from hiding the new flash
            // early.
            if (flashRoutine != null)
            {
                StopCoroutine(flashRoutine);
            }
            flashRoutine = StartCoroutine(Flash());

            life--;
            if (life == 2)
            {
                Sound.instance.Hit();

                spriteRenderer.sprite = turt2Life;
                bSprite.sprite = bottom2Life;
            }
            else if (life == 1)
            {
                Sound.instance.Hit();

                spriteRenderer.sprite = turt1Life;
                bSprite.sprite = bottom1Life;
            }
            else if (life == 0)
            {
                Sound.instance.Death();

                SceneManager.LoadSceneAsync(0);
            }
        }
    }

    private IEnumerator Flash()
    {
        flash.SetActive(true);
        // Realtime wait, so the flash length ignores the time scale.
        yield return new WaitForSecondsRealtime(flashDuration);
        flash.SetActive(false);
    }
}
