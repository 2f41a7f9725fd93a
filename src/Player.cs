/*
 * Moves the player along the node chain from LevelGenerator. FixedUpdate pushes the rigidbody from
 * pointA toward pointB. Once pointB is reached, the player snaps onto it, takes the next node and
 * runs Jump, a pause during which a held move input is remembered. BeginMovement and StopMovement
 * are the press and release handlers. Touching an obstacle loses the game and disables the
 * component. The saved "dh" value picks between two sets of animation triggers. The static
 * revivePoint is moved by coins and used by WatchVideoReward to put the player back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathCreation;

public class Player : MonoBehaviour {
    [SerializeField]
    private float speed = 10;
    [SerializeField]
    private Transform wheel;
    [SerializeField]
    private float wheelSpeed = 10;

    private bool isMoving;
    private bool ableToMove = true;
    /// <summary>
    /// Whether move input is held. Jump uses it to decide whether movement resumes after the pause.
    /// </summary>
    private bool playerKeptMoveButtonPressed;
    private Vector3 movingDir;
    private Transform pointA;
    private Transform pointB;

    private Rigidbody rb;
    private Animator anim;

    private LevelGenerator levelGenerator;
    private void OnEnable() {
        GameManager.OnGameOver += Finish;
        // Until a coin is collected, revive returns the player to where it stood when enabled.
        revivePoint = gameObject.transform.position;

    }

    private void OnDisable() {
        GameManager.OnGameOver -= Finish;
    }

    private void Awake() {
        rb = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
        levelGenerator = FindObjectOfType<LevelGenerator>();
        Debug.Log(PlayerPrefs.GetInt("dh", 0));

        ableToMove = true;
        isMoving = false;
    }

    void Start() {
        // Takes the first two nodes, relying on LevelGenerator having built them in its Awake. The
        // first becomes the start position.
        pointA = levelGenerator.GetNextNode();
        pointB = levelGenerator.GetNextNode();
        transform.position = pointA.position;
    }

    void Update() {
        if(isMoving) {
            WheelControl();
        }
    }

    private void FixedUpdate() {
        if(isMoving) {
            // The direction is recomputed every physics step from the current node pair.
            movingDir = pointB.position - pointA.position;
            movingDir.Normalize();
            rb.transform.forward = movingDir;
            rb.MovePosition(transform.position + movingDir * speed * Time.fixedDeltaTime);
            ChangeNodes();
        }
    }

    private void OnTriggerEnter(Collider other) {
        if(other.CompareTag("Obstacle")) {
            Singleton<GameManager>.Instance.GameOver(false);
            if(PlayerPrefs.GetInt("dh", 0) == 0) {
                anim.SetTrigger("Stop");
            }
            else {
                anim.SetTrigger("2Stop");
            }
            // Disabling stops Update and FixedUpdate until a revive re-enables the component.
            enabled = false;
        }
    }

    public static Vector3 revivePoint;
    /// <summary>
    /// 看广告复活
    /// </summary>
    public void WatchVideoReward() {
        Debug.Log(GameObject.Find("Game Manager").name);//找到对象
        // Clears the game-over flag on the object named "Game Manager" so play can continue.
        GameObject.Find("Game Manager").GetComponent<GameManager>().isGameOver = false;
        Gameanima.SetTrigger("null");
        gameObject.transform.position = revivePoint;
        enabled = true;

    }
    //没有找到广告对象
    public void Novideo() {
    }
    public Animator Gameanima;
    private void Finish(bool won) {
        if(won) {
            anim.SetBool("Finish", true);
        }
        else {
            if(PlayerPrefs.GetInt("dh", 0) == 0) {
                anim.SetTrigger("Stop");
            }
            else {
                anim.SetTrigger("2Stop");
            }
        }
        enabled = false;
    }

    private void WheelControl() {
        wheel.Rotate(Vector3.right * wheelSpeed * Time.deltaTime);
    }

    private void ChangeNodes() {
        // The node counts as reached within 0.05 of it along the hop, or once passed, so a step
        // that does not land on it still switches nodes.
        if(Vector3.Dot(pointB.position - transform.position, movingDir) <= 0.05f) {
            pointA = pointB;
            pointB = levelGenerator.GetNextNode();
            // Snapping onto the reached node removes any overshoot before the next hop starts.
            transform.position = pointA.position;
            StartCoroutine(Jump());

        }
    }
    IEnumerator Jump() {
        // Set before the pause, so movement resumes on its own afterwards unless StopMovement
        // clears the flag during the 1.2 seconds.
        playerKeptMoveButtonPressed = true;
        StopMoving();
        ableToMove = false;

        yield return new WaitForSeconds(0.2f);

        // Every node the player reaches, including the finish, needs an Animator for this call.
        pointA.GetComponent<Animator>().SetTrigger("Activate");
        if(PlayerPrefs.GetInt("dh", 0) == 0) {
            anim.SetTrigger("Jump");
        }
        else {
            anim.SetTrigger("2Jump");
        }

        yield return new WaitForSeconds(1.0f);

        ableToMove = true;

        if(playerKeptMoveButtonPressed) {
            StartMoving();
        }
    }

    private void StartMoving() {
        isMoving = true;
        if(PlayerPrefs.GetInt("dh", 0) == 0) {
            anim.SetTrigger("Start");
        }
        else {
            anim.SetTrigger("2Start");
        }

    }

    private void StopMoving() {

        isMoving = false;
        if(PlayerPrefs.GetInt("dh", 0) == 0) {
            anim.SetTrigger("Stop");
        }
        else {
            anim.SetTrigger("2Stop");
        }

    }

    public void BeginMovement() {


        // During a Jump pause the press is only recorded; Jump starts movement when the pause
        // ends.
        if(ableToMove) {
            StartMoving();
        }
        else {

            playerKeptMoveButtonPressed = true;
        }

    }

    public void StopMovement() {
        if(isMoving) {
            StopMoving();
        }

        playerKeptMoveButtonPressed = false;
    }
}
