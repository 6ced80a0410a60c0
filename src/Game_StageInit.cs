/*
 * Loads a map area from CSV resources into static arrays and sets up everything that depends on
 * it. MapInit calls MapLoad, then patches tiles, rebuilds the collision grid, clears objects and
 * scroll, redraws the background chips, places the player and switches music. Rows are stored
 * bottom-up so that row 0 lies at y 0, matching Game_MyCtrl's coordinates.
 */
using UnityEngine;

public class Game_StageInit : MonoBehaviour
{
    /// <summary>
    /// Tile ids row by row, fldw per row with row 0 at the bottom; fldw * fldh must fit in 16383.
    /// </summary>
    public static int[] fld = new int[16383];
    /// <summary>
    /// 0 walkable, 1 blocked; rebuilt from fld in MapInit.
    /// </summary>
    public static int[] fldhit = new int[16383];
    /// <summary>
    /// Rows from the o file: column 0, flipped row, column 2; up to 100.
    /// </summary>
    public static int[,] fldob = new int[100, 3];
    public static bool[] fldobf = new bool[100];

    public static int bgm;
    public static int bbg;
    public static int fldw;
    public static int fldh;
    public static int fldobc;
    /// <summary>
    /// BGM last started; music changes only when bgm differs from it.
    /// </summary>
    public static int obgm;

    CSVReader csvCB = new CSVReader();

    private BGParent mainBGP;
    private SpriteRenderer backSR;
    private Game_ObjectBorn obpOB;
    private Game_WarpJudge bgWJ;
    private SoundManager soundM;

    void Awake()
    {
        mainBGP = GameObject.Find("BGParent_Main").GetComponent<BGParent>();
        backSR = GameObject.Find("BG_Back").GetComponent<SpriteRenderer>();
        obpOB = GameObject.Find("ObjectParent").GetComponent<Game_ObjectBorn>();
        bgWJ = GameObject.Find("BGParent_Main").GetComponent<Game_WarpJudge>();
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    }

    public void MapInit(int area, int startx, int starty) {
        MapLoad(area);

        // Applied after loading and before the hit grid is built, so tile 6 comes out walkable and
        // tile 7 blocked.
        if (area == 4 && Game_WarpJudge.bridgef == true) {
            fld[(21 * fldw) + 35] = 6;
            fld[(20 * fldw) + 35] = 7;
        }

        int k;
        for (k = 0; k < 100; k++) {
            fldobf[k] = false;
        }

        // Tiles below 7 are walkable.
        for (k = 0; k < fldw * fldh; k++) {
                if (fld[k] < 7) {
                    fldhit[k] = 0;
                }
                else {
                    fldhit[k] = 1;
                }
        }

        GameObject.Find("ObjectParent").GetComponent<Game_ObjectBorn>().DestroyObjects();
        Game_FieldScrl.scrx = 0;
        Game_FieldScrl.scry = 0;
        mainBGP.ChangeScr(fldw, fldh);
        for (k = 0; k < fldh; k++) {
            for (int j = 0; j < fldw; j++) {
                mainBGP.SetChip(j, k, fld[(k * fldw) + j], 1, 1, 1);
            }
        }
        mainBGP.PrioBG(30);

        backSR.sprite = System.Array.Find(Resources.LoadAll<Sprite>("Images/backg/"), sprite => sprite.name.Equals("field_backg_" + bbg));

        // Tile centre with starty counted from the top: startx 3, starty 2 and fldh 20 give myx 84
        // and myy 480 - 60 = 420.
        Game_MyCtrl.myx = (startx * 24) + 12;
        Game_MyCtrl.myy = (fldh * 24) - (starty * 24 + 12);
        Game_MyCtrl.mywalkc = 0;

        GameObject.Find("BGParent_Main").GetComponent<Game_FieldScrl>().BGScr(true);

        GameObject.Find("My").transform.position = new Vector3((Game_MyCtrl.myx - Game_FieldScrl.scrx) * 0.01f, (Game_MyCtrl.myy - Game_FieldScrl.scry) * 0.01f, 0);

        if (bgm != obgm) {
            // -1 means silence.
            if (bgm == -1) {
                soundM.bgmStop();
            } else {
                soundM.bgmPlay(bgm, 0.5f);
            }
            obgm = bgm;
        }
    }

    /// <summary>
    /// Reads h{area+1} for music and background, f{area+1} for size and tiles, o{area+1} for
    /// objects; area 0 loads h1, f1 and o1.
    /// </summary>
    public void MapLoad(int area) {
        csvCB.CSVRead("Stages/h" + (area + 1).ToString());

        bgm = int.Parse(csvCB.csvDatas[0][0]);
        bbg = int.Parse(csvCB.csvDatas[0][1]);

        csvCB.CSVRead("Stages/f" + (area + 1).ToString());
        fldw = int.Parse(csvCB.csvDatas[0][1]);
        fldh = int.Parse(csvCB.csvDatas[0][2]);
        for (int k = 0; k < fldh; k++) {
            for (int j = 0; j < fldw; j++) {
                // Tiles sit in every third column from 1, and the file's first data row becomes
                // the top row: with fldh 20, k 0 fills row 19.
                fld[((fldh - 1 - k) * fldw) + j] = int.Parse(csvCB.csvDatas[k + 1][(j * 3) + 1]);
            }
        }
        csvCB.CSVRead("Stages/o" + (area + 1).ToString());
        // Every row is an object, so the o file must hold at most 100 rows.
        fldobc = csvCB.csvDatas.Count;
        for (int k = 0; k < fldobc; k++) {
            fldob[k, 0] = int.Parse(csvCB.csvDatas[k][0]);
            fldob[k, 1] = fldh - 1 - int.Parse(csvCB.csvDatas[k][1]);
            fldob[k, 2] = int.Parse(csvCB.csvDatas[k][2]);
        }
    }
}
