/*
 * Builds and runs a timed sliding-tile puzzle. CreatePuzzleTiles places a Width by Height grid of
 * tiles under this object, and each tile gets its own material showing one slice of PuzzleImage.
 * JugglePuzzle then frees tile [0,0] as the gap, scrambles the grid through the tiles' own moves,
 * sets doneJuggling and starts CheckForComplete. While doneJuggling is set and no overlay is open,
 * Update counts timeLeft down and handles a timeout. Tiles call GetTargetLocation to swap places
 * with a neighbouring free tile, and Close stops the coroutines and destroys the tiles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ST_PuzzleDisplay : MonoBehaviour
{
    /// <summary>
    /// Texture that CreatePuzzleTiles slices across the tiles.
    /// </summary>
    public Texture PuzzleImage;
    public Texture imageForest;
    public Texture imageMountain;
    public Texture imageBridge;
    public Texture imageCityBelow;
    public Texture imageInside;
    public Texture imageIsland;
    public Texture imageSea;
    public Texture imageVillage;
    public Texture imageVolcano;
    public Texture imageTower;

    /// <summary>
    /// Grid size. It bounds TileDisplayArray and the edge checks, and sets each tile's share of the
    /// image, e.g. one third per axis for 3x3.
    /// </summary>
    public int Height = 3;
    public int Width = 3;
    public GameObject Tile;
    public Shader PuzzleShader;

    public Vector3 PuzzleScale = new Vector3(1, 1, 1);
    public Vector3 PuzzlePosition = new Vector3(0, 0, 0);

    /// <summary>
    /// Added to the base spacing factor of 10 in the tile position formula.
    /// </summary>
    public float SeperationBetweenTiles = 0.5f;

    /// <summary>
    /// Indexed [x, y] by the slot each tile was created in. Tiles move by changing GridLocation, so
    /// this array keeps its creation order.
    /// </summary>
    GameObject[,] TileDisplayArray;

    Vector3 Scale;
    Vector3 Position;

    public bool Complete;
    /// <summary>
    /// Receives each layout position in the order CreatePuzzleTiles computes them, top row first.
    /// </summary>
    List<Vector3> DisplayPositions = new List<Vector3>();

    /// <summary>
    /// Countdown in seconds. Start replaces this default with fullTime.
    /// </summary>
    public float timeLeft = 10;
    public float fullTime;
    /// <summary>
    /// Number of scramble passes. JugglePuzzle treats 0 as 5.
    /// </summary>
    public int numberOfJuggles;
    public Text textTimeLeft;

    /// <summary>
    /// Gates the countdown in Update. It is set after scrambling and cleared on timeout, on
    /// completion and in Close.
    /// </summary>
    public bool doneJuggling;
    public Text textOverlayTitle;
    public Text textOverlaySubTitle;

    public GameObject tilesParent;

    // Use this for initialization
    public void Start()
    {
        timeLeft = fullTime;
    }


    // Update is called once per frame
    void Update()
    {
        // Applied every frame, so inspector edits take effect live and any other change to this
        // transform is overwritten.
        transform.localPosition = PuzzlePosition;
        transform.localScale = PuzzleScale;
        // Time only runs after scrambling, while the shop, reward and failure overlays are closed
        // and hearts remain.
        if (doneJuggling && !GM.gm.shopm.SHOP_OPEN
            && !GM.gm.cm.REWARD_OPEN && !GM.gm.mgm.FAILED_OPEN && GM.gm.cm._currentHearths > 0)
        {
            if (GM.gm.mgm.showGiveUp == true)
                if (GM.gm.mgm.buttonGiveUpPuzzle.gameObject.GetComponent<Button>().interactable == false)
                {
                    GM.gm.mgm.buttonGiveUpPuzzle.gameObject.GetComponent<Button>().interactable = true;
                }
            // Example: timeLeft 4.6 shows "Time Left:5".
            timeLeft -= Time.deltaTime;
            textTimeLeft.text = "Time Left:" + Mathf.Round(timeLeft);
            if (timeLeft < 0)
            {
                GM.gm.mgm.FailedToCompleteOverlay();
                // Clearing doneJuggling stops the countdown, so this timeout branch runs once per
                // run.
                doneJuggling = false;
                // Outside story mode the saved level is used, and in story mode the parsed
                // miniGameLevel is used. Because of short-circuiting, int.Parse runs only when the
                // first condition is false. Levels above 5 cost one heart.
                if ((PlayerPrefs.GetInt("CURRENT_LEVEL_GAME4", 1) > 5
                && !GM.gm.mgm.miniGameFromStory) || ((int.Parse(GM.gm.mgm.miniGameLevel) > 5
                  && GM.gm.mgm.miniGameFromStory)))
                {
                    GM.gm.cm._addHearths = -1;
                    GM.gm.cm.AddHearths();
                    if (GM.gm.puzzleGamePanel.GetComponent<Animator>() != null)
                    {
                        GM.gm.puzzleGamePanel.GetComponent<Animator>().SetTrigger("PotionLost");
                    }
                    GM.gm.shopm.CheckIfPlayerIsOutOfPotions();
                    GM.gm.mgm.textPotionsGame4.text = GM.gm.cm._currentHearths.ToString();
                }
                textOverlayTitle.text = "Time is up!";
                textOverlaySubTitle.text = "You ran out of time.\nTry again?";
            }
        }
    }

    public void Close()
    {
        // Stops a running scramble or completion check before their tiles are destroyed. The
        // destroy coroutine is started afterwards, so this call does not stop it.
        StopAllCoroutines();
        StartCoroutine(DestroyCurrentPuzzleTiles());
        GM.gm.mgm.OnPuzzleGameCloseClickPart2();
        Complete = false;
        doneJuggling = false;

    }

    public IEnumerator DestroyCurrentPuzzleTiles()
    {
        // Every child of this object is destroyed, which includes the tiles parented in
        // CreatePuzzleTiles, with the material each tile was given there.
        tilesParent = this.gameObject;
        // Destroy takes effect after the current frame, so destroying children while iterating the
        // transform does not disturb the loop.
        foreach (Transform child in tilesParent.transform)
        {
            Destroy(child.GetComponent<Renderer>().material);
            Destroy(child.gameObject);
        }

        // The wait comes after every Destroy call, so it only delays the coroutine's end.
        yield return new WaitForSeconds(0.5f);
    }

    // This function tells the tile it can move and tells you where to move too
    public Vector3 GetTargetLocation(ST_PuzzleTile thisTile)
    {
        // If a neighbouring free tile exists, the two tiles swap grid places: the free tile is
        // sent to thisTile's current target, and the free tile's old target is returned for
        // thisTile. Example: thisTile at (1,0) and free tile at (0,0) end at (0,0) and (1,0).
        ST_PuzzleTile tileToCheck = CheckIfWeCanMove((int)thisTile.GridLocation.x, (int)thisTile.GridLocation.y, thisTile);
        if (tileToCheck != thisTile)
        {
            // Read before LaunchPositionCoroutine is called on tileToCheck.
            Vector3 originalLocation = tileToCheck.TargetPosition;

            Vector2 originalGridPosition = thisTile.GridLocation;
            thisTile.GridLocation = tileToCheck.GridLocation;
            tileToCheck.LaunchPositionCoroutine(thisTile.TargetPosition);
            tileToCheck.GridLocation = originalGridPosition;

            return originalLocation;
        }

        return thisTile.TargetPosition;
    }


    /// <summary>
    /// Each directional check returns the free tile on that side. It returns thisTile itself when
    /// at the edge or when that neighbour is not free, and that value serves as the "no move"
    /// signal.
    /// </summary>
    ST_PuzzleTile CheckMoveLeft(int Xpos, int Ypos, ST_PuzzleTile thisTile)
    {
        // Check we are not on the left edge
        if (Xpos - 1 >= 0)
        {
            return GetTileAtThisGridLocation(Xpos - 1, Ypos, thisTile);
        }

        return thisTile;
    }

    ST_PuzzleTile CheckMoveRight(int Xpos, int Ypos, ST_PuzzleTile thisTile)
    {
        //Check we are not on the right edge
        if (Xpos + 1 < Width)
        {
            return GetTileAtThisGridLocation(Xpos + 1, Ypos, thisTile);
        }

        return thisTile;
    }

    ST_PuzzleTile CheckMoveDown(int Xpos, int Ypos, ST_PuzzleTile thisTile)
    {
        // Check we are not on the bottom Edge
        if (Ypos - 1 >= 0)
        {
            return GetTileAtThisGridLocation(Xpos, Ypos - 1, thisTile);
        }

        return thisTile;
    }

    ST_PuzzleTile CheckMoveUp(int Xpos, int Ypos, ST_PuzzleTile thisTile)
    {
        //Check we are not on the top edge
        if (Ypos + 1 < Height)
        {
            return GetTileAtThisGridLocation(Xpos, Ypos + 1, thisTile);
        }

        return thisTile;
    }

    /// <summary>
    /// Neighbours are tried left, right, down, up, and the first free one wins. Each check is run
    /// twice: once to test and once to return.
    /// </summary>
    ST_PuzzleTile CheckIfWeCanMove(int Xpos, int Ypos, ST_PuzzleTile thisTile)
    {
        // Check if We are not trying to get a tile from off the map.
        // If we are then we need to reset the tile back to its original position via the tile
        if (CheckMoveLeft(Xpos, Ypos, thisTile) != thisTile)
            return CheckMoveLeft(Xpos, Ypos, thisTile);
        if (CheckMoveRight(Xpos, Ypos, thisTile) != thisTile)
            return CheckMoveRight(Xpos, Ypos, thisTile);
        if (CheckMoveDown(Xpos, Ypos, thisTile) != thisTile)
            return CheckMoveDown(Xpos, Ypos, thisTile);
        if (CheckMoveUp(Xpos, Ypos, thisTile) != thisTile)
            return CheckMoveUp(Xpos, Ypos, thisTile);

        return thisTile;
    }

    /// <summary>
    /// Scans every tile because array position does not follow movement. A tile matches only if its
    /// GridLocation equals (x, y) and it is not Active.
    /// </summary>
    ST_PuzzleTile GetTileAtThisGridLocation(int x, int y, ST_PuzzleTile thisTile)
    {
        for (int i_y = Height - 1; i_y >= 0; i_y--)
        {
            for (int i_x = 0; i_x < Width; i_x++)
            {
                if (TileDisplayArray[i_x, i_y].GetComponent<ST_PuzzleTile>().GridLocation.x == x && TileDisplayArray[i_x, i_y].GetComponent<ST_PuzzleTile>().GridLocation.y == y)
                {
                    if (TileDisplayArray[i_x, i_y].GetComponent<ST_PuzzleTile>().Active == false)
                        return TileDisplayArray[i_x, i_y].GetComponent<ST_PuzzleTile>();
                }
            }
        }

        return thisTile;
    }

    /// <summary>
    /// After one second, tile [0,0] is made non-Active and becomes the gap. After another second
    /// come the passes, each calling ExecuteAdditionalMove on every tile 0.02 s apart. Example: 3x3
    /// with 5 passes is 45 calls, about 0.9 s.
    /// </summary>
    public IEnumerator JugglePuzzle()
    {
        yield return new WaitForSeconds(1f);
        if (TileDisplayArray[0, 0].GetComponent<ST_PuzzleTile>() != null)
            TileDisplayArray[0, 0].GetComponent<ST_PuzzleTile>().Active = false;


        yield return new WaitForSeconds(1f);

        if (numberOfJuggles == 0)
            numberOfJuggles = 5;
        for (int i = 0; i < numberOfJuggles; i++)
        {
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    if (TileDisplayArray[x, y].GetComponent<ST_PuzzleTile>() != null)
                        TileDisplayArray[x, y].GetComponent<ST_PuzzleTile>().ExecuteAdditionalMove();

                    yield return new WaitForSeconds(0.02f);
                }
            }
        }
        doneJuggling = true;
        // Completion polling starts only if this object is still active in the hierarchy.
        if (tilesParent.activeInHierarchy) //if game doesn't close before juggle end
            StartCoroutine(CheckForComplete());
        yield return null;
    }

    /// <summary>
    /// Polls once per frame. Complete is set only after at least 0.7 s have counted down, so a grid
    /// that happens to be solved right after scrambling does not count. Any tile reporting a wrong
    /// location then clears it. Example: fullTime 30 requires timeLeft below 29.3.
    /// </summary>
    public IEnumerator CheckForComplete()
    {
        while (!Complete)
        {
            if (timeLeft < fullTime - 0.7f)
                Complete = true;

            for (int y = Height - 1; y >= 0; y--)
            {
                for (int x = 0; x < Width; x++)
                {
                    if (TileDisplayArray[x, y].GetComponent<ST_PuzzleTile>() != null)
                        if (TileDisplayArray[x, y].GetComponent<ST_PuzzleTile>().CorrectLocation == false)
                        {
                            Complete = false;
                        }
                }
            }
            yield return null;
        }

        if (Complete)
        {
            Debug.Log("Puzzle Complete!");
            doneJuggling = false;
            // Reset so the next run's polling loop starts false.
            Complete = false;
            if (!GM.gm.tm.gameView)
            {
                // Outside gameView, miniGameLevel is saved when it is at least the stored level,
                // and the level-up reward is shown.
                if (PlayerPrefs.GetInt("CURRENT_LEVEL_GAME4", 0) <= int.Parse(GM.gm.mgm.miniGameLevel))
                {
                    PlayerPrefs.SetInt("CURRENT_LEVEL_GAME4", int.Parse(GM.gm.mgm.miniGameLevel));
                    PlayerPrefs.Save();
                    GM.gm.mgm.miniGameNumber = "4";
                    GM.gm.cm.ShowLevelUpReward();
                }

                if (GM.gm.tm.soundFXOn)
                {
                    GM.gm.audioSuccess.Play();
                }
                // Advances to the next level and restarts the puzzle with it.
                GM.gm.mgm.puzzleLvl++;
                GM.gm.mgm.miniGameLevel = GM.gm.mgm.puzzleLvl.ToString();
                GM.gm.mgm.RestartPuzzleGame();
                GM.gm.shopm.GetComponent<UnityAds>().CountVideoInSkillMode();
            }
            else
            {
                // In gameView, the level-cleared panel, animation and sound are shown instead.
                GM.gm.sm.panelLevelCleared.SetActive(true);
                GM.gm.sm.canvasOverlayAnimator.SetTrigger("LevelCleared");
                GM.gm.sm.SuccessSoundPlay();
            }
        }

        yield return null;
    }

    /// <summary>
    /// Turns a row-major index into (x, y). Example: Width 3, index 7 becomes 4 with y 1, then 1
    /// with y 2, giving (1,2). An index past the last row keeps its remainder in x with y equal to
    /// Height.
    /// </summary>
    Vector2 ConvertIndexToGrid(int index)
    {
        int y = 0;
        for (int i = 0; i < Height; i++)
        {
            if (index < Width)
            {
                return new Vector2(index, y);
            }

            index -= Width;
            y += 1;
        }

        return new Vector2(index, y);
    }

    public void CreatePuzzleTiles()
    {
        TileDisplayArray = new GameObject[Width, Height];
        // Each tile's fraction of the grid. It is written onto the Tile prefab itself before
        // cloning.
        Scale = new Vector3(1f / Width, 1, 1f / Height);
        Tile.transform.localScale = Scale;
        int indexCount = 0;
        for (int y = Height - 1; y >= 0; y--)
        {
            for (int x = 0; x < Width; x++)
            {
                // Cell centre offset from the grid centre, then scaled. Example: Width 3 with
                // separation 0.5 gives x positions -3.5, 0 and 3.5.
                Position = new Vector3(((Scale.x * (x + 0.5f)) - (Scale.x * (Width / 2f))) * (10f + SeperationBetweenTiles),
                    0,
                   ((Scale.z * (y + 0.5f)) - (Scale.z * (Height / 2f))) * (10f + SeperationBetweenTiles));
                DisplayPositions.Add(Position);

                //https://docs.unity3d.com/ScriptReference/Material.SetTexture.html
                TileDisplayArray[x, y] = Instantiate(Tile, new Vector3(0, 0, 0), Quaternion.Euler(90, -180, 0));
                TileDisplayArray[x, y].gameObject.transform.parent = transform;
                ST_PuzzleTile tileScript = TileDisplayArray[x, y].GetComponent<ST_PuzzleTile>();
                tileScript.ArrayLocation = new Vector2(x, y);
                // GridLocation starts equal to the array slot and changes as the tile moves.
                tileScript.GridLocation = new Vector2(x, y);
                tileScript.LaunchPositionCoroutine(Position);

                indexCount++;

                // Pass texture to the tiles
                Material m = new Material(PuzzleShader);
                m.mainTexture = PuzzleImage;
                // Tile (x, y) shows one cell of the texture. Example: in a 3x3 grid, tile (2,0)
                // uses offset (0.667, 0) and scale 0.333, which is the bottom-right ninth, since
                // UV y starts at the bottom.
                m.mainTextureOffset = new Vector2((1f / Width) * x, (1f / Height) * y);
                m.mainTextureScale = new Vector2(1f / Width, 1f / Height);
                TileDisplayArray[x, y].GetComponent<Renderer>().material = m;
            }
        }
    }
}
