/*
 * Lets the player take building pieces from a limited stock, drag them with the mouse, rotate them
 * with the axis keys and drop them into the physics world. ConsumeResource spends one unit and
 * Create spawns the piece with physics off. Update then moves the piece to the cursor each frame.
 * On mouse release it either turns physics on or, if the piece is dropped below floorHight,
 * returns the unit through ResumeResource and destroys the piece. Placed pieces can be clicked and
 * carried again. Every stock change is pushed to UIManager, and nothing in Update runs while
 * GameManager.Block is set.
 */
using UnityEngine;

public class ConstructionScript : MonoBehaviour
{
    private Rigidbody2D rb;
    private GameObject createdObject;
    private Vector3 screenPoint;
    private Vector3 offset;
    private Vector3 cursorPoint;
    private Vector3 cursorPosition;
    /// <summary>
    /// A release is accepted when the cursor's world y is at or above this value; below it the
    /// piece is refunded.
    /// </summary>
    public float floorHight = -3f;

    private int twigQuantity = 10;
    private int woodQuantity = 5;
    private int bigWoodQuantity = 3;
    private int rockQuantity = 5;
    private int bigRockQuantity = 3;
    private int brickQuantity = 2;
    private int hayQuantity = 10;

    /// <summary>
    /// Each setter clamps to 0..10, so setting 12 stores 10 and going below 0 stores 0; the
    /// decrements on private fields in ConsumeResource skip the clamp but are guarded by a
    /// greater-than-zero check.
    /// </summary>
    public int TwigQuantity
    {
        get { return twigQuantity; }
        set { twigQuantity = value; twigQuantity = Mathf.Clamp(twigQuantity, 0, 10); }
    }
    public int WoodQuantity
    {
        get { return woodQuantity; }
        set { woodQuantity = value; woodQuantity = Mathf.Clamp(woodQuantity, 0, 10); }
    }
    public int BigWoodQuantity 
    {
        get { return bigWoodQuantity; }
        set { bigWoodQuantity = value; bigWoodQuantity = Mathf.Clamp(bigWoodQuantity, 0, 10); }
    }
    public int BrickQuantity 
    {
        get { return brickQuantity; }
        set { brickQuantity = value; brickQuantity = Mathf.Clamp(brickQuantity, 0, 10); }
    }
    public int RockQuantity 
    {
        get { return rockQuantity; }
        set { rockQuantity = value; rockQuantity = Mathf.Clamp(rockQuantity, 0, 10); }
    }
    public int BigRockQuantity 
    {
        get { return bigRockQuantity; }
        set { bigRockQuantity = value; bigRockQuantity = Mathf.Clamp(bigRockQuantity, 0, 10); }
    }
    public int HayQuantity 
    {
        get { return hayQuantity; }
        set { hayQuantity = value; hayQuantity = Mathf.Clamp(hayQuantity, 0, 10); }
    }

    /// <summary>
    /// Accumulated axis input; the applied angle is seven times this value, in degrees.
    /// </summary>
    private float zRotation = 0f;
    public GameObject twigObject;
    public GameObject woodObject;
    public GameObject bigWoodObject;
    public GameObject brickObject;
    public GameObject rockObject;
    public GameObject bigRockObject;
    public GameObject hayObject;
    private GameManager manager;
    /// <summary>
    /// The resource type of the held piece, also written into the spawned object's name, so picking
    /// a placed piece up again recovers its type for a refund.
    /// </summary>
    private string lastResourceName;
    private UIManager ui;

    void Start()
    {
        ui = UIManager.instance;
        manager = GameManager.instance;
        // Shows the starting stock at once, which depends on UIManager and GameManager having set
        // their instances in Awake.
        ui.UpdateQuantities(WoodQuantity, RockQuantity, BrickQuantity, HayQuantity, BigWoodQuantity, BigRockQuantity, TwigQuantity);
    }

    void Update()
    {
        if (!manager.Block)
        {
            if (createdObject != null)
            {
                // The world position's z is discarded below, so the piece always stays on the z =
                // 0 plane.
                cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
                cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
                createdObject.transform.position = new Vector3(cursorPosition.x, cursorPosition.y, 0);
                Rotate();
            }
            // Clica no modelo que acabou de ser construido
            if (Input.GetButtonDown("Fire1"))
            {
                // Only objects on the Element layer can be picked up. Picking disables simulation
                // so the piece follows the cursor instead of falling, and clears the accumulated
                // rotation.
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
                
                if (hit.collider != null)
                {
                    if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Element"))
                    {
                        createdObject = hit.collider.gameObject;
                        lastResourceName = createdObject.name;
                        rb = createdObject.GetComponent<Rigidbody2D>();
                        rb.simulated = false;
                        zRotation = 0;
                    }
                }
            }
            // Solta o mouse após escolher algum modo de construção
            else if (Input.GetButtonUp("Fire1"))
            {
                if (createdObject != null)
                {
                    //Se o objeto construído está perto do chão, pode construir
                    if (cursorPosition.y >= floorHight)
                    {
                        // Lifts the rotation freeze set in Create and clears velocity before
                        // simulation resumes, so the piece starts at rest; clearing createdObject
                        // stops Update from moving it.
                        rb.constraints = RigidbodyConstraints2D.None;
                        rb.velocity = Vector2.zero;
                        createdObject = null;
                        rb.simulated = true;
                    }
                    // O material foi depositado fora do território permitido, ele retorna ao inventário
                    else if (cursorPosition.y < floorHight)
                    {
                        // The refund uses lastResourceName, so a placed piece that is picked up
                        // again and dropped low also returns its unit, up to the cap of 10.
                        ResumeResource(lastResourceName);
                        Destroy(createdObject);
                    }
                }
            }

        }
    }
    //Cria um objeto
    public void Create(GameObject thing)
    {
        
        // Spawns at the cursor with rotation frozen and simulation off; Update takes over
        // positioning while createdObject is set.
        cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
        createdObject = Instantiate(thing, cursorPosition, Quaternion.identity);
        createdObject.name = lastResourceName;
        rb = createdObject.GetComponent<Rigidbody2D>();
        rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        rb.simulated = false;
        zRotation = 0;

    }

    public void ConsumeResource(string type)
    {
        // Stored before the switch so Create can name the new object; an unknown type spawns
        // nothing but still stores the name and refreshes the counts.
        lastResourceName = type;
        switch (type)
        {
            case "twig":
                // Example: with twigQuantity at 1, a twig is spawned and the count drops to 0,
                // after which further calls spawn nothing.
                if (twigQuantity > 0)
                {
                    Create(twigObject);
                    twigQuantity--;
                }
                break;

            case "wood":
                if (WoodQuantity > 0)
                {
                    Create(woodObject);
                    WoodQuantity--;   
                }
                break;
            case "bigWood":
                if (bigWoodQuantity > 0)
                {
                    Create(bigWoodObject);
                    bigWoodQuantity--;
                }
                break;
            case "brick":
                if (BrickQuantity > 0)
                {
                    Create(brickObject);
                    BrickQuantity--;
                }
                break;
            case "rock":
                if (RockQuantity > 0)
                {
                    Create(rockObject);
                    RockQuantity--;
                }
                break;
            case "bigRock":
                if (bigRockQuantity > 0)
                {
                    Create(bigRockObject);
                    bigRockQuantity--;
                }
                break;
            case "hay":
                if (HayQuantity > 0)
                {
                    Create(hayObject);
                    HayQuantity--;
                }
                break;
        }

        ui.UpdateQuantities(WoodQuantity, RockQuantity, BrickQuantity, HayQuantity, BigWoodQuantity, BigRockQuantity, TwigQuantity);
    }

    public void ResumeResource(string type)
    {
        // Each increment goes through a clamping setter, so a refund at 10 leaves the count at 10;
        // unknown names change nothing.
        switch (type)
        {
            case "twig":
                TwigQuantity++;
                break;
            case "wood":
                WoodQuantity++;
                break;
            case "bigWood":
                BigWoodQuantity++;
                break;
            case "brick":
                BrickQuantity++;
                break;
            case "rock":
                RockQuantity++;
                break;
            case "bigRock":
                BigRockQuantity++;
                break;
            case "hay":
                HayQuantity++;
                break;
        }

        ui.UpdateQuantities(WoodQuantity, RockQuantity, BrickQuantity, HayQuantity, BigWoodQuantity, BigRockQuantity, TwigQuantity);
    }

    public void Rotate()
    {
        // Horizontal input takes priority; Vertical counts only in frames where Horizontal is
        // exactly zero. Input adds up every frame, so an axis value of 1 held for 10 frames turns
        // the piece 70 degrees.
        float sens = 7f;
        zRotation += Input.GetAxis("Horizontal");
        if (Input.GetAxis("Horizontal") == 0)
            zRotation += Input.GetAxis("Vertical");
        createdObject.transform.eulerAngles = new Vector3(0f, 0f, zRotation * sens);
    }
}
