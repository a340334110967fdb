/*
 * Plays the race commentary. At Start it copies odds and bets from GambleData, records the horses
 * with a nonzero bet, caches the trigger and distance-marker transforms, and stores the lowest-
 * and highest-odds horse numbers in BroadCastData. Each BroadcastRankMsg call ranks the horses by
 * the distance from their trigger to their marker, writes the leaders and the followed horse into
 * BroadCastData, then lets ShowRank play the next line of a six-step sequence through a
 * RacingSoundBase. GetRankWhanOutride ranks the horses without speaking. Start must run before any
 * ranking call, since it fills the transforms and the sound source.
 */
using UnityEngine;
using Game.Core.Common;
using Game.Core.Data;
using Game.Gamble;
using System.Collections.Generic;

public class BroadcastManager : MonoBehaviour
{

    private RacingSoundBase _racingSound;
    private int _broadcastNumber;

    /// <summary>
    /// Arrays hold 7 slots, but only the first _horseQuantity (6) are filled and read; index i
    /// belongs to horse i + 1.
    /// </summary>
    private Transform[] _horseTransform = new Transform[7];
    private Transform[] _distanceCubeTransform = new Transform[7];
    private int _horseQuantity = 6;

    /// <summary>
    /// Horse number (1 to 6) mapped to its current distance. A new dictionary is built on every
    /// ranking call.
    /// </summary>
    Dictionary<int, double> _horseDistance = new Dictionary<int, double>();
    /// <summary>
    /// Rank mapped to horse number, where rank 1 is the smallest distance.
    /// </summary>
    public Dictionary<int, int> _horseRank = new Dictionary<int, int>();

    Dictionary<string, double> _myBet = new Dictionary<string, double>();
    Dictionary<string, double> _odds = new Dictionary<string, double>();
    /// <summary>
    /// Horse numbers whose bet is nonzero. This is filled once in Start.
    /// </summary>
    List<int> _myfollowHorseNumber = new List<int>();

    List<double> _horseDistanceValue = new List<double>();

    /// <summary>
    /// Reverse lookup from distance to horse used inside RankByValue. Its keys must be unique,
    /// which is why equal values get nudged.
    /// </summary>
    Dictionary<double, int> _changeKeyValueFormHorseDistance = new Dictionary<double, int>();

    #region Unity Event

    void Start()
    {
        // GameObject.Find returns null when no object has that name, so this line throws unless
        // both DistanceMain and rider_04 exist.
        GameObject.Find("DistanceMain").transform.parent = GameObject.Find("rider_04").transform;
        // Dictionary.Add throws on a repeated key. The copies start empty because Start runs once
        // per component.
        foreach (KeyValuePair<string, double> temp in GambleData.Instance.odds)
        {
            _odds.Add(temp.Key , temp.Value);
        }

        foreach (KeyValuePair<string, double> temp in GambleData.Instance.bets)
        {
            _myBet.Add(temp.Key , temp.Value);
        }
        
        // Order matters: bets and odds must be copied before GetMyBetHorseNumber and
        // GetMaxAndMinOdds look up keys "1" to "6".
        GetMyBetHorseNumber();

        GetHorseTransform();

        GetMaxAndMinOdds();

        _racingSound = DataContainerManager.Instance.GetRacingSound();
    } 
    #endregion


    #region HorseTransform

    private void GetHorseTransform()
    {

        // 比距離
        for (int i = 0; i < _horseQuantity; i++)
        {
            // Object names are 1-based, so i = 0 finds HorseTrigger_1 and Distance_1.
            string triggerName = string.Format( "HorseTrigger_{0}" , i + 1);
            string distanceName = string.Format( "Distance_{0}" , i + 1);

            _horseTransform[i] = GameObject.Find( triggerName).transform;
            _distanceCubeTransform[i] = GameObject.Find( distanceName).transform;

        }
    }

    #endregion

    #region 公告需要的排名
    public void BroadcastRankMsg()
    {
        _horseDistance = new Dictionary<int, double>();
        _horseRank.Clear();

        for (int i = 0; i < _horseQuantity; i++)
        {
            // Smaller distance means a better rank, because RankByValue sorts ascending.
            float distance = Vector3.Distance(_distanceCubeTransform[i].position, _horseTransform[i].position);

            _horseDistance.Add(i + 1 , distance);
        }

        _horseRank = RankByValue(_horseDistance);

        // Rank 1 and rank 2 horse numbers feed the commentary text and sound calls.
        Game.StringData.BroadCastData.firstHorse = _horseRank[1];
        Game.StringData.BroadCastData.secondHorse = _horseRank[2];

        SetMyfollowHorse();

        ShowRank();

    }

    /// <summary>
    /// Scans ranks 1 to 6 against every followed horse. Later matches overwrite earlier ones, so
    /// the result is the followed horse placed lowest. Example: following 2 and 5, with 5 first and
    /// 2 fourth, gives number 2 and rank 4. With no followed horse, the old values stay.
    /// </summary>
    private void SetMyfollowHorse()
    {
        if (_myfollowHorseNumber != null)
        {
            for (int i = 1; i <= 6; i++)
            {
                for (int j = 0; j < _myfollowHorseNumber.Count; j++)
                {
                    int n = _myfollowHorseNumber[j];

                    if (_horseRank[i] == n)
                    {
                        Game.StringData.BroadCastData.myfollowHorseNumber = n;
                        Game.StringData.BroadCastData.myfollowHorseFristRank = i;
                    }
                }
            }
        } 
    }

    /// <summary>
    /// Sorts keys 1..Count by value, ascending, and returns rank to key. It assumes the keys are
    /// exactly 1..Count. A value equal to an earlier one is raised by 0.01 until unique, changing
    /// the caller's dictionary. Example: {1:5.0, 2:3.0, 3:5.0} makes key 3 equal 5.01, which gives
    /// {1:2, 2:1, 3:3}.
    /// </summary>
    private Dictionary<int, int> RankByValue(Dictionary<int, double> horseDistance)
    {
        _horseDistanceValue.Clear();
        _changeKeyValueFormHorseDistance.Clear();

        for (int i = 0; i < horseDistance.Count; i++)
        {
            int key = i + 1;
            while (_changeKeyValueFormHorseDistance.ContainsKey(horseDistance[key]))
            {
                horseDistance[key] += 0.01f;
            }

            _changeKeyValueFormHorseDistance.Add(horseDistance[key], key);
            _horseDistanceValue.Add(horseDistance[key]);
        }

        // Ascending order: index 0 becomes rank 1.
        _horseDistanceValue.Sort();

        Dictionary<int, int> horseRank = new Dictionary<int, int>();

        for (int i = 0; i < horseDistance.Count; i++)
        {
            int _rank = i + 1;

            int horseNumber = _changeKeyValueFormHorseDistance[_horseDistanceValue[i]];

            horseRank.Add(_rank, horseNumber);
        }

        return horseRank;
    }

    private void GetMyBetHorseNumber()
    {
        for (int i = 1; i <= 6; i++)
        {
            string horseNmber = i.ToString();
            // The indexer throws KeyNotFoundException if the bets lack any key from "1" to "6".
            if (_myBet[horseNmber] != 0)
            {
                _myfollowHorseNumber.Add(i);
            }
        }
    }


    /// <summary>
    /// Same distance ranking as BroadcastRankMsg, but it does not touch BroadCastData or play
    /// sound. It only refreshes _horseRank and asks the main racing object to print the ranking.
    /// </summary>
    public void GetRankWhanOutride()
    {
        _horseDistance = new Dictionary<int, double>();
        _horseRank.Clear();

        for (int i = 0; i < _horseQuantity; i++)
        {
            float distance = Vector3.Distance(_distanceCubeTransform[i].position, _horseTransform[i].position);

            _horseDistance.Add(i + 1, distance);
        }

        _horseRank = RankByValue(_horseDistance);

        cs_horseracing_main horseracingMain = cs_horseracing_main.getInstance;

        // Unity's bool conversion is false for a null or destroyed object, so printing is skipped
        // when no main instance exists.
        if (horseracingMain)
        {
            horseracingMain.RankingPrint();
        }
    }

    #endregion

    #region Broadcast 算方法

    /// <summary>
    /// Ranks the horses by odds, ascending. Rank 6 (highest odds) goes to theFirstOdds and rank 1
    /// (lowest odds) to theHotHorseNumber, so both fields hold horse numbers, not odds.
    /// </summary>
    private void GetMaxAndMinOdds()
    {
        Dictionary<int, double> oddsInt = new Dictionary<int, double>();
        for (int i = 1; i <= 6; i++)
        {
            string horseNumber = i.ToString();

            oddsInt.Add(i , _odds[horseNumber]);
        }

        Game.StringData.BroadCastData.theFirstOdds = RankByValue(oddsInt)[6];
        // The second RankByValue runs on values the first call already made unique, so it returns
        // the same order.
        Game.StringData.BroadCastData.theHotHorseNumber = RankByValue(oddsInt)[1]; 
    }

    #endregion

    #region Show Rank

    public void ShowRank()
    {
        _broadcastNumber++;

        #region 比賽第1句

        if (_broadcastNumber == 1)
        {
            // The integer Random.Range excludes its max, so x is 1 or 2.
            int x = UnityEngine.Random.Range(1, 3);

            // God-horse mode wins over double-odds mode. Both return early and skip the random
            // pick.
            if (Game.StringData.BroadCastData.addGodHorse == 1)
            {
                _racingSound.firstSound_GodHorse();
                return;
            }

            else if (GambleData.Instance.racingType == GambleData.RacingType.DoubleOdds)
            {
                _racingSound.firstSound_DoubleOddModSound();
                return;
            }

            else if (x == 1)
            {
                _racingSound.firstSound_1(Game.StringData.BroadCastData.firstHorse);

            }
            else if (x == 2)
            {
                _racingSound.firstSound_2(Game.StringData.BroadCastData.firstHorse);
            }
        }
            #endregion

        #region 比賽第2句
        else if (_broadcastNumber == 2)
        {

            // x is 1, 2 or 3, choosing the hot horse, the highest-odds horse, or a line with no
            // horse.
            int x = UnityEngine.Random.Range(1, 4);

            if (x == 1)
            {
                _racingSound.SecondSound(0 , Game.StringData.BroadCastData.theHotHorseNumber);
            }
            else if (x == 2)
            {
                _racingSound.SecondSound(1 , Game.StringData.BroadCastData.theFirstOdds);
            }
            else if (x == 3)
            {
                _racingSound.SecondSound(2);
            }

        }
            #endregion

        #region 比賽第三句
        else if (_broadcastNumber == 3)
        {

            int x = UnityEngine.Random.Range(1, 3);
            // Falls back to the leader line when the followed horse is first, or when none is
            // followed (number 0).
            if (x == 2 || Game.StringData.BroadCastData.myfollowHorseFristRank == 1|| Game.StringData.BroadCastData.myfollowHorseNumber == 0)
            {
                _racingSound.Sound3_2_1(Game.StringData.BroadCastData.firstHorse, Game.StringData.BroadCastData.secondHorse);
            }
            else if (x == 1 && Game.StringData.BroadCastData.myfollowHorseFristRank != 1)
            {
                _racingSound.Sound3_1_1(Game.StringData.BroadCastData.myfollowHorseNumber);
            }
        }
            #endregion

        #region 比賽第四句
        else if (_broadcastNumber == 4)
        {         

            int x = UnityEngine.Random.Range(1, 3);

            if (x == 1)
            {
                _racingSound.Sound4(0);
            }
            else if (x == 2)
            {
                _racingSound.Sound4(1);
            }
        }
            #endregion

        #region 比賽第五句
        else if (_broadcastNumber == 5)
        {

            int x = UnityEngine.Random.Range(1, 3);
            if (x == 1 || Game.StringData.BroadCastData.myfollowHorseFristRank == 1 || Game.StringData.BroadCastData.myfollowHorseNumber == 0)
            {
                _racingSound.Sound5_1_1( Game.StringData.BroadCastData.firstHorse );
            }
            else if (x == 2 && Game.StringData.BroadCastData.myfollowHorseFristRank != 1)
            {
                _racingSound.Sound5_2_1(Game.StringData.BroadCastData.myfollowHorseNumber );
            }

        }
            #endregion

        #region 比賽最後一句
        else if (_broadcastNumber == 6)
        {
            int x = UnityEngine.Random.Range(1, 3);

            // Priority: god horse, then double line, then the odds-extreme winner sound, then a
            // random winner line.
            if (Game.StringData.BroadCastData.addGodHorse == 1)
            {
                _racingSound.Sound6_GodHorse();
            }
            else if (Game.StringData.BroadCastData.isDoubleLine)
            {
                _racingSound.Sound6_DoubleLine();
            }
            else if (PlayHighestorLowestOddWinnerSound())
            {

            }
            else if (x == 1)
            {
                _racingSound.Sound6_1_1(Game.StringData.BroadCastData.firstHorse);
            }
            else if (x == 2)
            {
                _racingSound.Sound6_2_1(Game.StringData.BroadCastData.firstHorse);
            }

            // Runs in every branch of the final line. Invoke finds the method by name, so renaming
            // Replay silently stops the end sound.
            Invoke("Replay", 4.3f);
        }

        #endregion

    }

    private void Replay()
    {

        _racingSound.Sound_End();
    }

    /// <summary>
    /// Orders the horses by odds, highest first, by repeatedly taking the maximum. With a 50%
    /// chance it returns false. Otherwise, a winner (inGameRank[0]) among the two highest odds
    /// plays the highest-odd sound, and a winner among the two lowest plays the lowest-odd sound. A
    /// false result lets ShowRank fall back to its random lines.
    /// </summary>
    private bool PlayHighestorLowestOddWinnerSound()
    {
        int random = UnityEngine.Random.Range(0, 100);

        int firstHorse = GambleData.Instance.inGameRank[0];

        string log = string.Empty;
        Dictionary<int , float> pairs = new Dictionary<int, float>();
        for (int i = 1; i <= 6; i++)
        {
            string number = i.ToString();
            float odd = (float)GambleData.Instance.odds[number];
            pairs.Add( i , odd);

            log = string.Format( "{0}{1}號馬({2}) , " , log , i , odd);
            
        }


        string numberLog = string.Empty;
        List<int> horse = new List<int>();
        while (pairs.Count != 0)
        {
            float _odd = 0;
            int number = 0;
            foreach (int id in pairs.Keys)
            {
                float odd = pairs[id];

                // The strict > keeps the first id seen when odds are equal.
                if(odd > _odd)
                {
                    _odd = odd;
                    number = id;
                }
                
            }

            horse.Add(number);
            pairs.Remove(number);

            numberLog = string.Format("{0}{1}," , numberLog , number);
        }

        // Range(0, 100) gives 0 to 99, so 50 of the 100 values skip the special sound.
        if (random < 50)
        {
            return false;
        }

        // horse[0] and horse[1] are the two highest odds; horse[4] and horse[5] are the two
        // lowest.
        if(firstHorse == horse[0] || firstHorse == horse[1])
        {
            _racingSound.HighestOddSound(firstHorse);
            return true;
        }
        else if(firstHorse == horse[5] || firstHorse == horse[4])
        {
            _racingSound.LowestOddWinSound(firstHorse);
            return true;
        }

        return false;

    } 
    #endregion
}
