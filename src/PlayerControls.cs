/*
 * Drives a mouse-steered player whose life drains while it moves and while it stays in Altar or
 * Mosquito triggers, shrinking both the player and a UI bar in step with life. Start caches scene
 * objects and counts LevelTrigger objects. Update turns the player toward the cursor's raycast
 * point and moves it there while the button is held. OnTriggerEnter consumes level triggers to
 * raise a completion tier, and OnTriggerStay applies contact damage. Death or tier 9 freezes
 * Update through isDead or isLevelFinished and schedules a scene load with Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerControls : MonoBehaviour
{
    public float life;
    /// <summary>
    /// Subtracted from life once per Update frame in which the player moves; Altar contact drains
    /// five times this and Mosquito contact four times, per physics step.
    /// </summary>
    public float lifeDecrementRate = 0.2f;
    public float speed = 0.8f;
    /// <summary>
    /// Within this distance of targetPoint no move happens and no life is drained.
    /// </summary>
    public float positionSnappingThreshold = 0.05f;
    private bool isDead;

    private GameObject lifeValueIndicator;

    private Vector3 lifeIndicatorStartingScale;

    private GameObject levelCompletionUI;
    private int currentCompletionLevel;

    public Sprite[] completionLevelSprites;

    public GameObject bloodParticlesGO;
    public GameObject bloodParticlesGeneric;
    /// <summary>
    /// Only one damage particle effect exists at a time: isBloodInstantiated blocks new ones until
    /// Update has counted waitTime down from 1 second and destroyed particlesToDestroy.
    /// </summary>
    private GameObject particlesToDestroy;
    private bool isBloodInstantiated;
    private float waitTime;

    public GameObject bloodStainPrefab;

    public Vector3 lastMousePosition;

    public Vector3 targetPoint;

    public int levelTriggerCount;

    public int touchedTriggerCount;

    private Animator animator;

    private bool isMoving;

    private bool isLevelFinished;

    private UIManager uiManagerReference;
    private SoundManager soundManager;

    void Start()
    {
        uiManagerReference = UIManager.uiManager;
        animator = GetComponent<Animator>();
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        lastMousePosition = Input.mousePosition;
        touchedTriggerCount = 0;
        // Counted once here, so LevelTrigger objects created later are not part of the completion
        // ratio.
        levelTriggerCount = GameObject.FindGameObjectsWithTag("LevelTrigger").Length;
        Debug.Log(levelTriggerCount);

        life = 100f;
        lifeValueIndicator = GameObject.Find("LifeIndicatorInt");
        // The bar's scale at full life; UpdateLifeIndicator multiplies it by life/100.
        lifeIndicatorStartingScale = lifeValueIndicator.transform.localScale;
        levelCompletionUI = GameObject.Find("LevelCompletion");
        currentCompletionLevel = 0;
        UpdateLifeIndicator();
        UpdateLevelCompletionIndicator();
    }

    void Update()
    {
        // Steering, movement and the particle timer all pause while a restart or exit is being
        // handled, after death, or once the level is finished.
        if (!uiManagerReference.isManagingRestart && !uiManagerReference.isManagingExit && !isDead && !isLevelFinished)
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(lastMousePosition);
            // The ray uses the cached mouse position and hits only the MouseDetection layer; the
            // shift turns the layer index into a layer mask.
            bool isMouseTouching = Physics.Raycast(ray, out hit, 1000f, 1 << LayerMask.NameToLayer("MouseDetection"));
            // Facing changes only when the cursor has moved, so a still cursor leaves the rotation
            // alone even while the player walks.
            if (!Input.mousePosition.Equals(lastMousePosition))
            {
                lastMousePosition = Input.mousePosition;
                if (isMouseTouching)
                {
                    transform.LookAt(hit.point);
                    // Pitch and roll are zeroed so the player turns only around the vertical axis
                    // when the hit point is above or below it.
                    Vector3 euler = transform.eulerAngles;
                    euler.x = 0; euler.z = 0;
                    transform.eulerAngles = euler;
                }
            }

            if (isMouseTouching && Input.GetMouseButton(0))
            {
                targetPoint = hit.point;

                // Each frame the button is held beyond the threshold drains one step; with 0.2 per
                // frame, 500 moving frames take life from 100 to 0.
                if (Vector3.Distance(transform.position, targetPoint) > positionSnappingThreshold)
                {
                    isMoving = true;

                    soundManager.StartBGM(SoundManager.ESoundTypes.LIQUIDOSTRISCIANTE, 1f);

                    // SimpleMove takes a velocity in units per second and applies gravity itself,
                    // so the direction is normalized and scaled by speed.
                    GetComponent<CharacterController>().SimpleMove((targetPoint - transform.position).normalized * speed);

                    life -= lifeDecrementRate;
                    // The isDead check keeps the death particles, sound and scene load from being
                    // scheduled more than once.
                    if (life <= 0f && !isDead)
                    {
                        isDead = true;
                        Instantiate(bloodParticlesGO, transform.position, Quaternion.identity);
                        soundManager.PlayOneShotSound(SoundManager.ESoundTypes.GOCCIAEVAPORA, 1f);
                        Invoke("GoToGameOverScene", 2.5f);
                    }
                    // Player scale equals life/100, so life 50 gives half size on every axis.
                    transform.localScale = new Vector3(life / 100, life / 100, life / 100);
                    UpdateLifeIndicator();
                }
            }
            else
            {
                // Releasing the button or pointing off the MouseDetection layer stops the movement
                // sound and animation.
                isMoving = false;
                soundManager.StopBGM(SoundManager.ESoundTypes.LIQUIDOSTRISCIANTE);
            }
                
            animator.SetBool("isMoving", isMoving);
            // Because this countdown sits inside the pause check, the particle lifetime freezes
            // while paused.
            if(isBloodInstantiated)
            {
                waitTime -= Time.deltaTime;

                if (waitTime <= 0)
                {
                    waitTime = 0;
                    isBloodInstantiated = false;
                    Destroy(particlesToDestroy);
                }
            }

        }
    }

    void OnTriggerEnter(Collider _otherObjectCollider)
    {
        if (_otherObjectCollider.tag.Equals("LevelTrigger"))
        {
            // The stain is placed at a fixed height of 0.15 under the player, and destroying the
            // trigger means it is counted only once.
            Instantiate(bloodStainPrefab, new Vector3(transform.position.x, 0.15f, transform.position.z), transform.rotation);
            Destroy(_otherObjectCollider.transform.gameObject);
            touchedTriggerCount++;
            // Integer math turns touched triggers into a tier, e.g. 7 of 20 gives 70/20 = 3; the
            // indicator updates only when the tier rises.
            if(((touchedTriggerCount * 10) / levelTriggerCount) > currentCompletionLevel)
            {
                currentCompletionLevel = (touchedTriggerCount * 10) / levelTriggerCount;
                UpdateLevelCompletionIndicator();
            }
        }
    }

    /// <summary>
    /// Runs every physics step while overlapping, so damage accumulates for as long as contact
    /// lasts.
    /// </summary>
    void OnTriggerStay(Collider _otherObjectCollider)
    {
        if(_otherObjectCollider.tag.Equals("Altar"))
        {
            if (!isDead)
            {
                life -= lifeDecrementRate * 5f;
                if (life <= 0f)
                {
                    isDead = true;
                    Instantiate(bloodParticlesGO, transform.position, Quaternion.identity);
                    Invoke("GoToGameOverScene", 2.5f);
                }
                else
                {
                    // While a damage effect is alive, contact keeps draining life without spawning
                    // another effect.
                    if(!isBloodInstantiated)
                    {
                        isBloodInstantiated = true;
                        particlesToDestroy = (GameObject)Instantiate(bloodParticlesGeneric, transform.position, Quaternion.identity);
                        waitTime = 1;
                    }
                }

                transform.localScale = new Vector3(life / 100, life / 100, life / 100);
                UpdateLifeIndicator();
            }
        }
        else
        {
            if(_otherObjectCollider.tag.Equals("Mosquito"))
            {
                Debug.Log("HIT");
                if (!isDead)
                {
                    life -= lifeDecrementRate * 4f;
                    if (life <= 0f)
                    {
                        isDead = true;
                        Instantiate(bloodParticlesGO, transform.position, Quaternion.identity);
                        soundManager.PlayOneShotSound(SoundManager.ESoundTypes.GOCCIAEVAPORA, 1f);
                        Invoke("GoToGameOverScene", 2.5f);
                    }
                    else
                    {
                        if (!isBloodInstantiated)
                        {
                            // The sound plays only when a new particle effect starts, so at most
                            // once per waitTime cycle.
                            soundManager.PlayOneShotSound(SoundManager.ESoundTypes.BERECANNUCCIA, 0.6f);
                            isBloodInstantiated = true;
                            particlesToDestroy = (GameObject)Instantiate(bloodParticlesGeneric, transform.position, Quaternion.identity);
                            waitTime = 1;
                        }
                    }

                    transform.localScale = new Vector3(life / 100, life / 100, life / 100);
                    UpdateLifeIndicator();
                }
            }
        }
    }

    void UpdateLifeIndicator()
    {
        // Scales the bar linearly with life; at life 25 it is a quarter of its starting scale.
        lifeValueIndicator.transform.localScale = lifeIndicatorStartingScale * (life / 100f);
    }

    void UpdateLevelCompletionIndicator()
    {
        // currentCompletionLevel indexes the sprite array directly, so the array needs an entry
        // for each tier reached.
        levelCompletionUI.GetComponent<Image>().sprite = completionLevelSprites[currentCompletionLevel];
        // Tier 9 ends the level: Update stops via isLevelFinished, SmoothFollow hands the camera
        // to EndLevelAnimation, the global level counter advances and the completion scene loads
        // after 7 seconds.
        if(currentCompletionLevel == 9)
        {
            isLevelFinished = true;
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().enabled = false;
            Camera.main.GetComponent<EndLevelAnimation>().MoveCamera();
            GlobalUtility.currentLevel++;
            Invoke("GoToLevelCompleteScene", 7f);
        }
    }

    /// <summary>
    /// Called by name through Invoke, so renaming this or GoToGameOverScene breaks the delayed
    /// loads.
    /// </summary>
    private void GoToLevelCompleteScene()
    {
        Application.LoadLevel("LevelCompleteScene");
    }

    private void GoToGameOverScene()
    {
        Application.LoadLevel("GameOverScene");
    }
}
