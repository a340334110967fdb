/*
 * Fills the horse-information panel from GambleData and the XML horse data. ShowHorseInfo writes
 * the name and five stat labels for each of six roads. ShowHotInfo fills three groups with the
 * lowest single-horse odds and three with the lowest two-horse odds, in rising order. ShowHistory
 * fills one stage row per call and feeds ShowHoreseRecord, which gathers each road's finishing
 * positions in _horseHistoryRecord across calls. Stages must arrive in order from 1, because the
 * records are written out only when stage 7 arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Common;
using Game.Gamble;

public class HorseInfo : MonoBehaviour {
    [SerializeField]
    private GameObject groupAloneWin1, groupAloneWin2, groupAloneWin3, groupDoubleWin1, groupDoubleWin2, groupDoubleWin3, groupHorseInfo;

    /// <summary>
    /// One accumulated "a-b-c" position string per road, reset by stage 1 and written to the UI at
    /// stage 7.
    /// </summary>
    private string[] _horseHistoryRecord = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

    private void Awake() { 
    }

    /// <summary>
    /// 顯示駿馬狀況
    /// </summary>
    public void ShowHorseInfo()
    {
        // The index in this array is the stage passed to GetHorseDataValue, so the label order
        // must match stages 0 to 4.
        string[] levelLableName = new string[] { "Label_Speed", "Label_StartRun", "Label_Sprint", "Label_Curve", "Label_BreakOut" };
        GambleData HorseInfo = SingletonBase<GambleData>.Instance;
        // i runs from 1 to 6 to match the Group_Road1–6 paths, while horseOrder indexes the
        // zero-based horseNumber array to get the horse ID.
        for (int i = 1; i <= 6; i++)
        {
            int horseOrder = i - 1;
            int horseId = HorseInfo.horseNumber[horseOrder];
            //隊名叫什麼
            string horseNameLableLocation = string.Format("Group_Road{0}/Label_Name", i);
            GameObject theNameLableObj = transform.Find(horseNameLableLocation).gameObject;
            theNameLableObj.GetComponent<UILabel>().text = cs_xml_data.getInstance.GetHorseDataName(horseId);
            //Stage
            for (int stage = 0; stage <= 4; stage++)
            {
                string theUiLableLocation = string.Format("Group_Road{0}/{1}", i, levelLableName[stage]);
                GameObject theUiLaberObj = transform.Find(theUiLableLocation).gameObject;
                int theHorseLevel = cs_xml_data.getInstance.GetHorseDataValue(horseId, stage);
                SetLevelLableColor(theUiLaberObj, theHorseLevel);
            }
        }
    }

    private void SetLevelLableColor(GameObject theLableObj, int levelNumber)
    {
        UILabel setLable = theLableObj.GetComponent<UILabel>();
        string[] theLevelText = new string[] { GMethod.getLocalizeString("42005"), GMethod.getLocalizeString("42006"), GMethod.getLocalizeString("42007") };
        Color[] theColor = new Color[] { HorseInfoDefine.COLOR_RED, HorseInfoDefine.COLOR_BLUE, HorseInfoDefine.COLOR_GREEN };
        // levelNumber must be 1 to 3: 1 picks the first text and red, 2 blue, 3 green; any other
        // value is outside both arrays and throws.
        setLable.text = theLevelText[levelNumber - 1];
        setLable.color = theColor[levelNumber - 1];
    }

    public void ShowHotInfo()
    {
        Dictionary<string, double> odds = new Dictionary<string, double>();
        // aloneOdds and doubleOdds are separate copies, so removals in the Set methods do not
        // alter the shared GambleData odds.
        odds = SingletonBase<GambleData>.Instance.odds;
        Dictionary<string, double> aloneOdds = new Dictionary<string, double>();
        Dictionary<string, double> doubleOdds = new Dictionary<string, double>();
        for (int i = 1; i <= 6; i++)
        {
            string aloneHorseNumber = i.ToString();
            aloneOdds.Add(aloneHorseNumber, odds[aloneHorseNumber]);
        }
        // Builds the 15 pair keys "1|2" to "5|6", with the smaller number first; a key missing
        // from odds throws KeyNotFoundException.
        for (int h = 1; h < 6; h++)
        {
            for (int w = h + 1; w <= 6; w++)
            {
                string theDoubleHorseNumber = string.Format("{0}|{1}", h, w);
                doubleOdds.Add(theDoubleHorseNumber, odds[theDoubleHorseNumber]);
            }
        }
        // Order matters: each call removes the entry it shows, so group 1 gets the lowest odd,
        // group 2 the next and group 3 the third.
        SetAloneHotHorseAndShow(ref aloneOdds, groupAloneWin1);
        SetAloneHotHorseAndShow(ref aloneOdds, groupAloneWin2);
        SetAloneHotHorseAndShow(ref aloneOdds, groupAloneWin3);
        SetDoubleHotHorseAndShow(ref doubleOdds, groupDoubleWin1);
        SetDoubleHotHorseAndShow(ref doubleOdds, groupDoubleWin2);
        SetDoubleHotHorseAndShow(ref doubleOdds, groupDoubleWin3);
    }

    private void SetAloneHotHorseAndShow(ref Dictionary<string, double> odds, GameObject groupObj)
    {
        UILabel theNameLable = groupObj.transform.Find("Label_Name").GetComponent<UILabel>();
        UISprite theNumberSprite = groupObj.transform.Find("Sprite_Number").GetComponent<UISprite>();
        UILabel theOddLable = groupObj.transform.Find("Label_Odd").GetComponent<UILabel>();
        UILabel theStarLable = groupObj.transform.Find("Label_Star").GetComponent<UILabel>();
        string theNumberString = string.Empty;
        // Keeps the lowest odd at or below 200, with ties going to the key met last. If every odd
        // is above 200 the key stays empty, and Convert.ToInt32 below throws a FormatException.
        double lowestOdd = 200.0f;
        foreach (string oddKey in odds.Keys)
        {
            double theOddValue = odds[oddKey];
            if (theOddValue <= lowestOdd)
            {
                lowestOdd = theOddValue;
                theNumberString = oddKey;
            }
        }
        odds.Remove(theNumberString);
        int theHorseNumber = Convert.ToInt32(theNumberString);
        // The horse number is a road position from 1 to 6; subtracting 1 indexes horseNumber to
        // get the horse ID used for the name and stars.
        int horseId = theHorseNumber - 1;
        theOddLable.text = lowestOdd.ToString();
        // For horse 3 this gives sprite "hourse_number_3".
        theNumberSprite.spriteName = SetTheSpriteName(theHorseNumber, "hourse_number_");
        //Step4:找出馬號
        int theHorseNumberId = SingletonBase<GambleData>.Instance.horseNumber[horseId];
        theNameLable.text = cs_xml_data.getInstance.GetHorseDataName(theHorseNumberId);
        SetAloneStarLevel(theStarLable, theHorseNumberId);
    }

    private void SetDoubleHotHorseAndShow(ref Dictionary<string, double> odds, GameObject groupObj)
    {
        UILabel theTopNameLable = groupObj.transform.Find("Label_NameTop").GetComponent<UILabel>();
        UILabel theDownNameLable = groupObj.transform.Find("Label_NameDown").GetComponent<UILabel>();
        UISprite theTopNumberSprite = groupObj.transform.Find("Sprite_NumberTop").GetComponent<UISprite>();
        UISprite theDownNumberSprite = groupObj.transform.Find("Sprite_NumberDown").GetComponent<UISprite>();
        UILabel theOddLable = groupObj.transform.Find("Label_Odd").GetComponent<UILabel>();
        UILabel theStarLable = groupObj.transform.Find("Label_Star").GetComponent<UILabel>();
        //Step1:找出最低賠率馬號
        string theNumberString = string.Empty;
        double lowestOdd = 200.0f;
        foreach (string oddKey in odds.Keys)
        {
            double theOddValue = odds[oddKey];
            if (theOddValue <= lowestOdd)
            {
                lowestOdd = theOddValue;
                theNumberString = oddKey;
            }
        }
        odds.Remove(theNumberString);
        //Step2:把賠率寫成2個string
        string secondNumberString = theNumberString.Split('|')[0];
        string thirdNumberString = theNumberString.Split('|')[1];
        //Step3:把string變成數字
        int secondNumber = Convert.ToInt32(secondNumberString);
        int thirdNumber = Convert.ToInt32(thirdNumberString);

        int secondHorseId = secondNumber - 1;
        int thirdHorseId = thirdNumber - 1;

        theOddLable.text = lowestOdd.ToString();

        theTopNumberSprite.spriteName = SetTheSpriteName(secondNumber, "hourse_number_");
        theDownNumberSprite.spriteName = SetTheSpriteName(thirdNumber, "hourse_number_");
        //Step4:找出馬號
        int nameLableFirstId = SingletonBase<GambleData>.Instance.horseNumber[secondHorseId];
        int nameLableSecondId = SingletonBase<GambleData>.Instance.horseNumber[thirdHorseId];
        theTopNameLable.text = cs_xml_data.getInstance.GetHorseDataName(nameLableFirstId);
        theDownNameLable.text = cs_xml_data.getInstance.GetHorseDataName(nameLableSecondId);

        // The pair's star level uses the sum of both horses' star counts.
        SetDoubleStarLevel(theStarLable, nameLableFirstId, nameLableSecondId);
    }

    /// <summary>
    /// 顯示局數
    /// </summary>
    /// <param name="historyNum"></param>
    /// <param name="racingMod"></param>
    /// <param name="rank"></param>
    public void ShowHistory(int historyNum, int racingMod, int rank, float aloneOdd, float doubleOdd)
    {
        string theStageName = string.Format("Group_Stage{0}", historyNum);
        Transform theStage = transform.Find(theStageName);

        string theRankString = string.Empty;
        int theHorseRank = rank;
        // Unpacks six digits, most significant first: rank 523614 gives 5, 2, 3, 6, 1, 4 and the
        // text "5-2-3-6-1-4"; a five-digit rank gets a leading 0.
        int divisor = 100000;
        int[] theHorseRecord = new int[6];
        for (int i = 1; i <= 6; i++)
        {
            int quotient = theHorseRank / divisor;
            theHorseRank -= quotient * divisor;
            divisor /= 10;
            if (i != 6)
            {
                theRankString = string.Format("{0}{1}-", theRankString, quotient);
            }
            else
            {
                theRankString = string.Format("{0}{1}", theRankString, quotient);
            }
            theHorseRecord[i - 1] = quotient;
        }

        // The record is updated before the rank check, so an empty stage still passes through,
        // with its zero digits skipped there.
        ShowHoreseRecord(historyNum, theHorseRecord);

        // Rank 0 means no result: the row texts are blanked and the racing-mode icon is hidden.
        if (rank == 0)
        {
            theStage.Find("Label_Rank").GetComponent<UILabel>().text = string.Empty;
            theStage.Find("Label_AloneOdd").GetComponent<UILabel>().text = string.Empty;
            theStage.Find("Label_DoubleOdd").GetComponent<UILabel>().text = string.Empty;
            theStage.Find("Sprite_RacingMod").gameObject.SetActive(false);
        }
        else
        {
            theStage.Find("Label_Rank").GetComponent<UILabel>().text = string.Format("[b]{0}[/b]", theRankString);
            theStage.Find("Label_AloneOdd").GetComponent<UILabel>().text = GMethod.checkPoint(aloneOdd, 1);
            theStage.Find("Label_DoubleOdd").GetComponent<UILabel>().text = GMethod.checkPoint(doubleOdd, 1);
            SetRacingModSpriteName(theStage, racingMod);
        }
    }

    private void ShowHoreseRecord(int historynum, int[] horseRecord)
    {
        Dictionary<int, int> theRecordOrder = new Dictionary<int, int>(); //1,2,3,4,5,6 -> {{5,1},{1,2},{3,3},{6,4},{4,5},{2,6}}
        for (int i = 0; i < 6; i++)
        {
            int theRecordOrder2Relative = i + 1;
            int theHorseNumbder = horseRecord[i];
            if (theHorseNumbder != 0)
            {
                theRecordOrder.Add(theHorseNumbder, theRecordOrder2Relative);
            }            
        }
        // Road j+1 gets the position at which horse j+1 finished: with record 5,1,3,6,4,2, road 1
        // gets 2 and road 5 gets 1.
        for (int j = 0; j < 6; j++)
        {
            int theRelativePosition = j + 1;
            if (horseRecord[j] == 0)
            {
                continue;
            }
            // Stage 1 overwrites and so restarts each string; later stages append, turning "2"
            // into "2-4".
            if (historynum == 1)
            {
                _horseHistoryRecord[j] = string.Format("{0}", theRecordOrder[theRelativePosition]);
            }
            else
            {
                _horseHistoryRecord[j] = string.Format("{0}-{1}", _horseHistoryRecord[j], theRecordOrder[theRelativePosition]);
            }
        }
        // Only stage 7 writes the six accumulated strings, bolded, to Group_Road1–6/Label_Record
        // under groupHorseInfo.
        if (historynum == 7)
        {
            for (int k = 1; k <= 6; k++)
            {
                string theUiLableLocation = string.Format("Group_Road{0}/Label_Record", k);
                groupHorseInfo.transform.Find(theUiLableLocation).GetComponent<UILabel>().text = string.Format("[b]{0}[/b]", _horseHistoryRecord[k - 1]);
            }
        }
    }

    private void SetAloneStarLevel(UILabel starLable, int horseId)
    {
        int starCount = cs_xml_data.getInstance.GetHorseStarLevel(horseId);
        // Maps the star count to a six-character 0/1 pattern with one more 1 per tier; 11 gives
        // "001111", and counts above 18 leave the label unchanged.
        if (starCount <= 7)
        {
            starLable.text = "000000";
        }
        else if (starCount <= 8)
        {
            starLable.text = "000001";
        }
        else if (starCount <= 9)
        {
            starLable.text = "000011";
        }
        else if (starCount <= 10)
        {
            starLable.text = "000111";
        }
        else if (starCount <= 12)
        {
            starLable.text = "001111";
        }
        else if (starCount <= 15)
        {
            starLable.text = "011111";
        }
        else if (starCount <= 18)
        {
            starLable.text = "111111";
        }
    }

    private void SetDoubleStarLevel(UILabel starLable, int firstHorseId, int secondHorseId)
    {
        int firstCount = cs_xml_data.getInstance.GetHorseStarLevel(firstHorseId);
        int secondCount = cs_xml_data.getInstance.GetHorseStarLevel(secondHorseId);
        // Uses the pair's total: 9 and 11 give 20, which lands in the "001111" tier; totals above
        // 36 leave the label unchanged.
        int starCount = firstCount + secondCount;
        if (starCount <= 14)
        {
            starLable.text = "000000";
            return;
        }
        else if (starCount <= 16)
        {
            starLable.text = "000001";
            return;
        }
        else if (starCount <= 17)
        {
            starLable.text = "000011";
            return;
        }
        else if (starCount <= 19)
        {
            starLable.text = "000111";
            return;
        }
        else if (starCount <= 23)
        {
            starLable.text = "001111";
            return;
        }
        else if (starCount <= 29)
        {
            starLable.text = "011111";
            return;
        }
        else if (starCount <= 36)
        {
            starLable.text = "111111";
            return;
        }
    }

    private void SetRacingModSpriteName(Transform stageTransform,int racingMod)
    {
        string theResultName = string.Empty;
        UISprite theSprite = stageTransform.Find("Sprite_RacingMod").GetComponent<UISprite>();
        // Shown first, then hidden again in the default case for any racingMod with no known
        // RacingType.
        theSprite.gameObject.SetActive(true);
        switch ((GambleData.RacingType)racingMod)
        {
            case GambleData.RacingType.GodHorse:
                theResultName = "icon_horse";
                break;
            case GambleData.RacingType.DoubleOdds:
                theResultName = string.Format("hourse_icon_dug_{0}",GMethod.getLanguageFileNameWithSpecialCase());
                break;
            case GambleData.RacingType.DoubleLine:
                theResultName = string.Format("hourse_icon_atffp_{0}",GMethod.getLanguageFileNameWithSpecialCase());
                break;
            default:
                theResultName = string.Empty;
                theSprite.gameObject.SetActive(false);
                break;
        }
        theSprite.spriteName = theResultName;
        // Resizes the widget to the chosen sprite's own size.
        theSprite.MakePixelPerfect();
    }

    private string SetTheSpriteName(int number, string SpriteName)
    {
        // ("hourse_number_", 4) gives "hourse_number_4".
        string theResultName = string.Format("{0}{1}", SpriteName, number);
        return theResultName;
    }
}
