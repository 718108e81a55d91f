/*
 * Moves one falling piece from keyboard input and a fall timer, checking each step against the
 * Tetris grid on the object named SCRIPT. Each move shifts or rotates the transform, then undoes
 * it if CheckIfValidPosition fails or records the new cells with UpdateGrid. When a downward step
 * is blocked, the piece steps back up, switches to fallSprite and disables itself, full rows are
 * cleared and the next piece spawns, unless it sits above the grid, which ends the game.
 */
using UnityEngine;

public class TetrisItem : MonoBehaviour
{
    public bool allowRotation = true;
    public bool limitRotation = false;
    /// <summary>
    /// Only an enabled piece reads input; cleared on landing so Tetris.SpawnItem will create the
    /// next one.
    /// </summary>
    public bool isEnabled = false;

    public Sprite fallSprite;


    private Transform thisTransform;

    /// <summary>
    /// Distance of one step for moves and falls.
    /// </summary>
    public float moveUnit = 1.08f;
    public float fallSpeed = 1f;
    public float fallTimer = 0;
    public float continuousVerticalSpeed = 0.01f;

    private float horizontalTimer;
    private float verticalTimer;

    private float continuousHorizontalSpeed = 0.1f;
    /// <summary>
    /// Shared by horizontal and vertical repeat, and reset only by ResetKeyValues.
    /// </summary>
    private float buttonDownWaitTimer;
    private float buttonDownWaitMax = 0.2f;

    private bool moveImmediateHorizontal = false;
    private bool moveImmediateVertical = false;

    private Tetris mainScript;

    void Awake()
    {
        thisTransform = transform;
        mainScript = GameObject.Find("SCRIPT").GetComponent<Tetris>();
        // The fall interval comes from Tetris, overriding the inspector value.
        fallSpeed = mainScript.itemFallSpeed;
    }

    void Update()
    {
        if (isEnabled == false)
            return;

        CheckUserInput();
    }
    
    public void LeftArrowClicked()
    {
        // Held-key repeat: the first call moves at once and sets the flag. Later frames wait until
        // buttonDownWaitTimer reaches 0.2 s, then move each time horizontalTimer passes 0.1 s, so
        // the first repeat comes about 0.3 s after the press.
        if (moveImmediateHorizontal)
        {
            if (buttonDownWaitTimer < buttonDownWaitMax)
            {
                buttonDownWaitTimer += Time.deltaTime;
                return;
            }
            else
            {
                if (horizontalTimer < continuousHorizontalSpeed)
                {
                    horizontalTimer += Time.deltaTime;
                    return;
                }
            }
        }
        else
        {
            moveImmediateHorizontal = true;
        }
        horizontalTimer = 0;

        thisTransform.position += new Vector3(-1f * moveUnit, 0, 0);

        // An invalid move is undone by the opposite shift, so the grid is only updated for
        // positions that passed.
        if (CheckIfValidPosition() == false)
        {
            thisTransform.position += new Vector3(1f * moveUnit, 0, 0);
        }
        else
        {
            mainScript.UpdateGrid(thisTransform);
        }
    }

    public void RightArrowClicked()
    {
        if (moveImmediateHorizontal)
        {
            if (buttonDownWaitTimer < buttonDownWaitMax)
            {
                buttonDownWaitTimer += Time.deltaTime;
                return;
            }
            else
            {
                if (horizontalTimer < continuousHorizontalSpeed)
                {
                    horizontalTimer += Time.deltaTime;
                    return;
                }
            }
        }
        else
        {
            moveImmediateHorizontal = true;
        }
        horizontalTimer = 0;

        thisTransform.position += new Vector3(1f * moveUnit, 0, 0);

        if (CheckIfValidPosition() == false)
        {
            thisTransform.position += new Vector3(-1f * moveUnit, 0, 0);
        }
        else
        {
            mainScript.UpdateGrid(thisTransform);
        }
    }

    public void DownArrowClicked()
    {
        if (moveImmediateVertical)
        {
            if (buttonDownWaitTimer < buttonDownWaitMax)
            {
                buttonDownWaitTimer += Time.deltaTime;
                return;
            }
            else
            {
                if (verticalTimer < continuousVerticalSpeed)
                {
                    verticalTimer += Time.deltaTime;
                    return;
                }
            }
        }
        else
        {
            moveImmediateVertical = true;
        }
        verticalTimer = 0;

        thisTransform.position += new Vector3(0, -1f * moveUnit, 0);

        if (CheckIfValidPosition() == false)
        {
            // A blocked step that leaves the piece above the top ends the game without spawning
            // another piece.
            if (mainScript.CheckIsAboveGrid(transform)) //if over the "top", tell grid you got a game over
            {
                mainScript.GameOver();
                enabled = false;
                return;
            }

            // The minos switch to fallSprite to show the piece has landed.
            for(int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = fallSprite;
            }

            // isEnabled is cleared before SpawnItem, which refuses to spawn while the current
            // piece is enabled.
            isEnabled = false;
            // The blocked step was never written to the grid, so stepping back makes the transform
            // match the recorded cells before rows are checked.
            thisTransform.position += new Vector3(0, 1f * moveUnit, 0);
            mainScript.DeleteRow();
            mainScript.SpawnItem();
            enabled = false;
        }
        else
        {
            mainScript.UpdateGrid(thisTransform);
        }
    }
    
    public void UpArrowClicked()
    {
        if (allowRotation == true)
        {
            // Limited rotation toggles between 0 and 90 degrees, so the piece has only two
            // orientations.
            if (limitRotation == true)
            {
                mainScript.sManager.Play(mainScript.gatherFXClip);
                if (transform.rotation.eulerAngles.z >= 90)
                {
                    thisTransform.Rotate(new Vector3(0, 0, -90));
                }
                else
                {
                    thisTransform.Rotate(new Vector3(0, 0, 90));
                }
            }
            else
            {
                mainScript.sManager.Play(mainScript.gatherFXClip);
                thisTransform.Rotate(new Vector3(0, 0, 90));
            }

            // An invalid rotation is undone by the reverse turn; for a limited piece the same
            // toggle test gives the opposite direction.
            if (CheckIfValidPosition() == false)
            {
                if (limitRotation == true)
                {
                    if (transform.rotation.eulerAngles.z >= 90)
                    {
                        thisTransform.Rotate(new Vector3(0, 0, -90));
                    }
                    else
                    {
                        thisTransform.Rotate(new Vector3(0, 0, 90));
                    }
                }
                else
                {
                    thisTransform.Rotate(new Vector3(0, 0, -90));
                }
            }
            else
            {
                mainScript.UpdateGrid(thisTransform);
            }
        }
    }
    
    /// <summary>
    /// Ends any hold so the next press moves immediately again.
    /// </summary>
    public void ResetKeyValues()
    {
        horizontalTimer = 0;
        moveImmediateHorizontal = false;
        verticalTimer = 0;
        moveImmediateVertical = false;
        buttonDownWaitTimer = 0;
    }

    void CheckUserInput()
    {
        // Releasing any movement or rotate key clears every repeat timer.
        if (Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.D)
            || Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.A)
            || Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.W)
            || Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.S)
            || Input.GetKeyUp(KeyCode.Space))
        {
            ResetKeyValues();
        }

        // Only one action runs per frame: right, then left, then down, then rotate.
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
        {
            RightArrowClicked();
        }
        else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            LeftArrowClicked();
        }
        else if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
        {
            DownArrowClicked();
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.Space))
        {
            // Rotation fires on the press only, with no repeat while held.
            UpArrowClicked();
        }

        // Gravity moves the piece one step every fallSpeed seconds, regardless of input.
        fallTimer += Time.deltaTime;
        if (fallTimer >= fallSpeed)
        {
            fallTimer = 0;
            thisTransform.position += new Vector3(0, -1f * moveUnit, 0);

            if (CheckIfValidPosition() == false)
            {
                for(int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = fallSprite;
                }
                isEnabled = false;
                thisTransform.position += new Vector3(0, 1f * moveUnit, 0);
                mainScript.DeleteRow();
                // Here the above-grid check follows the step back up and row clearing, so cleared
                // rows may bring the piece back inside.
                if (mainScript.CheckIsAboveGrid(transform))
                {
                    mainScript.GameOver();
                    enabled = false;
                }
                else
                {
                    mainScript.SpawnItem();
                    this.enabled = false;
                }
                
            }
            else
            {
                mainScript.UpdateGrid(thisTransform);
            }
        }
    }

    bool CheckIfValidPosition()
    {
        foreach (Transform mino in thisTransform)
        {
            Vector2 pos = mainScript.Round(mino.position);

            // Left, right and bottom edges make a position invalid; the space above the top does
            // not.
            if (mainScript.CheckInsidegrid(pos) == false)
            {
                return false;
            }

            Transform transformAtGrid = mainScript.GetTransformAtGridPosition(pos);
            // A cell held by one of this piece's own minos counts as free.
            if(transformAtGrid != null && transformAtGrid.parent != thisTransform)
            {
                return false;
            }
        }
        return true;
    }
}
