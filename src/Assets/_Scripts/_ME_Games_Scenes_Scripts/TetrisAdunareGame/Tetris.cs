/*
 * Owns the playfield grid of the falling-block game and the reward chain it drives. TetrisItem
 * calls UpdateGrid after each valid move, then DeleteRow and SpawnItem when a piece lands. Each
 * cleared row drops an ice cube, which YetiAnim swaps for a final cube and flies into the igloo,
 * whose ShowShape then fades in one more step. The igloo's GameDone ends the game as completed; a
 * piece landing above the top ends it as failed.
 */
using DG.Tweening;
using EduUtils.Gamification.Rewards;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections;
using UnityEngine;

public class Tetris : CusomGameScript
{
    public AudioClip popfx;
    public AudioClip gatherfx;
    public ParticleSystemCleaner poofEffectPrefab;

    public ParticleSystemCleaner starsFX;

    public Igloo igloo;
    public GameObject[] itemPrefabs;

    public Transform iceCub;
    public Transform FinalCub;
    public Transform Yieti;

    public int gridHeight = 20;
    public int gridWidth = 10;

    public float itemFallSpeed = 2f;

    /// <summary>
    /// Indexed [x, y] by rounded world position, y 0 at the bottom; rows at or above gridHeight are
    /// never stored.
    /// </summary>
    public Transform[,] grid;
    public bool canClick;

    private GameObject currentItem;
    private GameObject nextItem;

    public bool gameDone;

    
    public bool spawnRandom;
    public int itemIndex;
    public TetrisItem currentItemController;

    [HideInInspector]
    public SoundManager sManager;
    private SoundClip popFXClip;
    [HideInInspector]
    public SoundClip gatherFXClip;

    TetrisItem item;
    void Start () {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        popFXClip = sManager.addSound(popfx, "SFX");
        gatherFXClip = sManager.addSound(gatherfx, "SFX");

        grid = new Transform[gridWidth, gridHeight];

        igloo.GameDone += Igloo_GameDone;

        SpawnItem();
	}

    private void Igloo_GameDone()
    {
        if(nextItem != null)
        {
            Destroy(nextItem.gameObject);
        }
        gameDone = true;
        
        Debug.Log("END GAME GOOD!");
        DOTween.KillAll();
        die((int)GameResultVisualizator.GameState.COMPLETED);
    }

    public void SpawnItem()
    {
        // Once the igloo is complete no more pieces are created.
        if (gameDone)
            return;

        // A piece still in play blocks a new spawn, so a landed piece must clear isEnabled before
        // calling this.
        if (item != null && item.isEnabled == true)
            return;

        int randomIndex = -1;
        if (spawnRandom == true)
        {
            randomIndex = Random.Range(0, itemPrefabs.Length);
        }
        else
        {
            randomIndex = itemIndex;
        }
       
        nextItem = Instantiate(itemPrefabs[randomIndex], new Vector3(6,10,0), Quaternion.identity);

        var curentItemController = nextItem.GetComponent<TetrisItem>();
        curentItemController.isEnabled = true;

        item = curentItemController;

        canClick = true;
    }

    public bool CheckIsAboveGrid(Transform tetrisItemTransform)
    {
        for (int x = 0; x < gridWidth; x++)
        {
            foreach (Transform mino in tetrisItemTransform)
            {
                Vector2 pos = Round(mino.position);

                // Any mino whose rounded y is past the top row makes the whole piece count as
                // above the grid.
                if (pos.y > gridHeight - 1)
                {
                    return true; //outside the grid
                }
            }
        }
        return false; //not above
    }

    public void GameOver()
    {
        Debug.Log("END GAME BAD");
        die((int)GameResultVisualizator.GameState.FAILED);
    }

    public void UpdateGrid(Transform tetrisItemTransform)
    {
        //cleanup redundant Transforms
        for (int y = 0; y < gridHeight; ++y)
        {
            for (int x = 0; x < gridWidth; ++x)
            {
                if (grid[x, y] != null) //check if transform is not empty on the grid
                {
                    // Ownership is judged by the mino's parent; clearing this item's old cells
                    // first keeps a move from leaving stale entries.
                    if (grid[x, y].parent == tetrisItemTransform) //check if the transform belongs to this item
                    {
                        grid[x, y] = null;
                    }
                }
            }
        }

        foreach (Transform mino in tetrisItemTransform)
        {
            Vector2 pos = Round(mino.position);

            // Minos above the top row stay in the piece but are left out of the grid.
            if(pos.y < gridHeight)
            {
                grid[(int)pos.x, (int)pos.y] = mino; //lets the grid know which Transform should be where
            }
        }
    }

    public void DeletePieceAt(int y)
    {
        for (int x = 0; x < gridWidth; x++)
        {
            // Every cell in the row is dereferenced, so the row must be full when this is called.
            ParticleSystemCleaner poof = Instantiate(poofEffectPrefab, grid[x, y].position, Quaternion.identity);
            Destroy(grid[x, y].gameObject);
            grid[x, y] = null;
        }

        var cub = Instantiate(iceCub, new Vector3(12.2f, 11, 0), Quaternion.identity);
        // The cube drops to y 3, then YetiAnim carries it to the igloo.
        cub.DOMoveY(3, 0.5f).SetEase(Ease.InQuad).OnComplete(() => {
            StartCoroutine(YetiAnim(cub));
        });
    }

    IEnumerator YetiAnim(Transform cub)
    {
        // The Yeti's first child is shown for 1.5 s while the cube is swapped.
        Yieti.transform.GetChild(0).gameObject.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        Yieti.transform.GetChild(0).gameObject.SetActive(false);

        var fCub = Instantiate(FinalCub, cub.position, Quaternion.identity);
        Destroy(cub.gameObject);

        yield return new WaitForSeconds(0.2f);

        // The cube targets whichever igloo shape is current at this moment.
        fCub.DOMove(igloo.shapeRenders[igloo.shapeIndex].transform.position, 0.5f).SetEase(Ease.InQuad);
        fCub.GetComponent<SpriteRenderer>().DOFade(0,0.4f).OnComplete(()=> {
            Destroy(fCub.gameObject);
            // ShowShape may advance shapeIndex, so the stars appear at the shape now current.
            igloo.ShowShape();
            Instantiate(starsFX, igloo.shapeRenders[igloo.shapeIndex].transform.position, Quaternion.identity);
        });
    }

    public void MoveRowDown(int y)
    {
        for (int x = 0; x < gridWidth; ++x)
        {
            if (grid[x, y] != null)
            {
                // Grid index and world position both drop by one, keeping each cell key equal to
                // its rounded position.
                grid[x, y - 1] = grid[x, y];
                grid[x, y] = null;
                grid[x, y - 1].position += new Vector3(0, -1, 0);
            }
        }
    }

    public void MoveAllRowsDown(int y)
    {
        for(int i = y; i < gridHeight; ++i)
        {
            MoveRowDown(i);
        }
    }

    public void DeleteRow()
    {
        var bPlay = false;
        for(int y = 0; y < gridHeight; ++y)
        {
            if (IsFullRowAt(y))
            {
                if(bPlay == false)
                {
                    bPlay = true;
                }
                DeletePieceAt(y);
                MoveAllRowsDown(y + 1);
                // Rechecks the same row after the rows above shift down. If rows 2 and 3 are full,
                // row 3 drops into 2 and is cleared on the next pass; the pop sound plays once
                // either way.
                --y;
            }
        }

        if (bPlay == true)
        {
            sManager.Play(popFXClip);
        }
    }

    public bool IsFullRowAt(int y)
    {
        for(int x = 0; x < gridWidth; ++x)
        {
            if (grid[x, y] == null)
            {
                return false;
            }
        }
        return true;
    }

    public Transform GetTransformAtGridPosition(Vector2 pos)
    {
        // Positions above the top read as empty, which lets a piece spawn and move there.
        if(pos.y > gridHeight - 1)
        {
            return null;
        }
        else
        {
            return grid[(int)pos.x, (int)pos.y];
        }
    }

    public bool CheckInsidegrid(Vector2 pos)
    {
        // There is no upper bound on y, so space above the grid counts as inside.
        return ((int)pos.x >= 0 && (int)pos.x < gridWidth && (int)pos.y >= 0);
    }

    public Vector2 Round(Vector2 pos)
    {
        return new Vector2(Mathf.Round(pos.x), Mathf.Round(pos.y));
    }
}
