/*
 * Checks a proposed player or club name and supplies a pool of random English names. Validate runs
 * its checks in a fixed order and stops at the first failure, returning a short code or the
 * offending pool word. It rejects any byte of a four-byte UTF-8 sequence, then any two- or
 * three-byte character equal to an entry of the emoji table held by cs_xml_data, then a blank
 * name, then an include-pool entry anywhere in the name, and finally a whole word equal to a
 * match-pool entry. It returns string.Empty only when every check passes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class cs_rename_data  {
    public static int ICON_COUNT = 32;
    
    /// <summary>
    /// These are the UTF-8 lead-byte masks 0xF0, 0xE0 and 0xC0: a byte with its top four, three or
    /// two bits all set begins a sequence of four, three or two bytes.
    /// </summary>
    public static byte codePointFlag4 = 240;
    public static byte codePointFlag3 = 224;
    public static byte codePointFlag2 = 192;    

    private static string[] _rndNamePool = { 
        "Aaron",
        "AbigailAbel",
        "AbbyAbraham",
        
        "AdaAdam",
        "AdelaideAdrian",
        "AdelineAlva",
        "AlexandraAlex",
        "AilsaAlexander",
        "AimeeAlan",
        "AliceAlbert",
        "AlinaAlfred",
        "AllisonAndrew",
        "AmandaAndy",
        "AmyAngus",
        "AmberAnthony",
        "AnastasiaArthur",
        "AndreaAustin",
        "AngelaBen",
        "AngeliaBenson",
        "AngelinaBill",
        
        "AnnBob",
        "AnneBrandon",
        "AnnieBrant",
        "AnitaBrent",
        
        "ArielBrian",
        "AprilBruce",
        "AshleyCarl",
        "AvivaCary",
        "BarbaraCaspar",
        "BeataCharles",
        "BeatriceCheney",
        "BeckyChris",
        "BettyChristian",
        "BlancheChristopher",
        "BonnieColin",
        "BrendaCosmo",
        "CamilleDaniel",
        "CandiceDennis",
        "CarinaDerek",
        "CarmenDonald",
        "CarolDouglas",
        "CarolineDavid",
        "CarryDenny",
        "CarrieEdgar",
        "CassandraEdward",
        "CassieEdwin",
        "CatherineElliott",
        "CathyElvis",
        "ChelseaEric",
        "CharleneEvan",
        "CharlotteFrancis",
        "CherryFrank",
        "CherylFranklin",
        "ChrisFred",
        "ChristinaGabriel",
        "ChristineGaby",
        "ChristyGarfield",
        "CindyGary",
        "ClaudiaGavin",
        "ClementGeorge",
        "ClorisGino",
        "ConnieGlen",
        "ConstanceGlendon",
        "CoraHarrison",
        "CorrineHugo",
        "CrystalHunk",
        "DaisyHoward",
        "DaphneHenry",
        "DarcyIgnativs",
        "DebbieIvan",
        "DeborahIsaac",
        "DebraJack",
        "DemiJackson",
        "DianaJacob",
        "DoloresJames",
        "DonnaJason",
        "DorisJeffery",
        "EdithJerome",
        "EdithaJerry",
        "ElaineJesse",
        "EleanorJim",
        "ElizabethJimmy",
        "EllaJoe",
        "EllenJohn",
        "EllieJohnny",
        "EmeraldJoseph",
        "EmilyJoshua",
        "EmmaJustin",
        "EnidKeith",
        "ElsaKen",
        "EricaKenneth",
        "EstelleKenny",
        "EstherKevin",
        "EudoraLance",
        "EvaLarry",
        "EveLaurent",
        "FannieLawrence",
        "FionaLeander",
        "FrancesLee",
        "FredericaLeo",
        "FriedaLeonard",
        "GinaLeopold",
        "GillianLoren",
        "GladysLori",
        "GloriaLorin",
        "GraceLuke",

        "GretaMarcus",
        "GwendolynMarcy",
        "HannahMark",
        "HelenaMarks",
        "HellenMars",
        "HebeMartin",
        "HeidiMatthew",
        "IngridMichael",
        "IsharaMike",
        "IreneNeil",
        "IrisNicholas",
        "IvyOliver",
        "JacquelineOscar",
        "JamiePaul",
        "JanePatrick",
        "JanetPeter",
        "JeanPhilip",
        "JessicaPhoebe",
        "JessieQuentin",
        "JenniferRandall",
        "JennyRandolph",
        "JillRandy",
        "JoanReed",
        "JoannaRex",
        "JocelynRichard",
        "JosephineRichie",
        "JosieRobert",
        "JoyRobin",
        "JoyceRobinson",
        "JudithRock",
        "JudyRoger",
        "JuliaRoy",
        "JulianaRyan",
        "JulieSam",
        "JuneSammy",
        "KarenSamuel",
        "KaridaScott",
        "KatherineSean",
        "KateShawn",
        "KathySidney",
        "KatrinaSimon",
        "KaySolomon",
        "KellySpark",
        "KittySpencer",
        "LareinaSpike",
        "LauraStanley",
        "LenaSteven",
        "LydiaStuart",
        "LillianTerence",
        "LindaTerry",
        "LisaTimothy",
        "LizTommy",
        "LorraineTom",
        "LouisaThomas",
        "LouiseTony",
        "LuciaTyler",
        "LucyVan",
        "LucineVern",
        "LuluVernon",
        "LynnVincent",
        "MaggieWarren",
        "MamieWesley",
        "MandaWilliam",
        "Mandy",
        "Margaret",
        "Mariah",
        "Martha",
        "Mary",
        "Matilda",
        "Maureen",
        "Mavis",
        "Maxine",
        "May",
        "Mayme",
        "Megan",
        "Melinda",
        "Melissa",
        "Melody",
        "Mercedes",
        "Meredith",
        "Michelle",
        "Milly",
        "Miranda",
        "Miriam",
        "Miya",
        "Molly",
        "Monica",
        "Nancy",
        "Natalie",
        "Natasha",
        "Nicole",
        "Nikita",
        "Nina",
        "Olina",
        "Oprah",
        "Pamela",
        "Paula",
        "Pauline",
        "Pearl",
        "Peggy",
        "Philomena",
        "Phoebe",
        "Phyllis",
        "Polly",
        "Priscilla",
        "Quentina",
        "Rachel",
        "Rebecca",
        "Regina",
        "Rita",
        "Rose",
        "Roxanne",
        "Ruth",
        "Sabrina",
        "Sandra",
        "Samantha",
        "Sandy",
        "Sarah",
        "Selma",
        "Selina",
        "Serena",
        "Sharon",
        "Sheila",
        "Shelley",
        "Sherry",
        "Shirley",
        "Silvia",
        "Sonia",
        "Stacy",
        "Stella",
        "Stephanie",
        "Sue",
        "Sunny",
        "Susan",
        "Tamara",
        "Tammy",
        "Tess",
        "Teresa",
        "Tiffany",
        "Tina",
        "Tracy",
        "Vanessa",
        "Vicky",
        "Victoria",
        "Vivian",
        "Wanda",
        "Wendy",
        "Winnie",
        "Yolanda",
        "Yvette",
        "Yvonne",
        "Zoey"
    };

    /// <summary>
    /// Returns the shared static array itself, so a caller that writes into it changes the pool for
    /// every later reader.
    /// </summary>
    public static string[] rndNamePool
    {
        get
        {
            return _rndNamePool;
        }
    }
    
    // 嚴格比對
    private static string[] _invalidNamePool_match = { 
        "PRINODOR",
        "GM",
        "telveza",
        "letsvegas",

        "faggot",
        "pussy",
        "bitch",
        "retard",
        "asshole",
        "fag",
        "fucktard",
        "idiot",
        "dumbass",       
        "douchbag",
        "douche",
        "dick",
        "ass",
        "asshat",
        "jerk",
        "fucker",
        "brainless",
        "prick",
        "penis",
        "cock",
        "dickhead",
        "vagina",
        "twat",
        "slut",
        "whore",
        "snatch",
        "cum",
        "semen",
        "vag",
        "Guest",
        "Fuck",
        "Suck", 
        "shit",
        "cunt",
        "cocksucker",
        "motherfucker",
        "damn",
        "tits",        
        "cooch",
        "poop",
        "crap",
        "hell",
        "dumb",
        "ugly",
        "gross",
        "bastard",
        "fugly",
        "prostitute",
        "homo",
        "queer",
        "hooker",
        "skank",
        "tramp",
        "pimp",
        "bullshit",
        "bullshitting",
        "horseshit",
        "bullcrap",
        "douch",
        "bag",
        "boobs",
        "titties",
        "jugs",
        "shithead",
        "moron",
        "dipshit",
        "moronic",
        "silly",
        "slag",
        "stupid",
        "heck",
        "darn",
        "WTF",
        "WTH",
        "fuck",
        "hell",
        "heck",
        "mofo",
        "bitch",
        "ass",
        "shit",
        "turd",
        "piss",
        "pee",
        "poo",
        "wee",
        "butt",
        "urinate",
        "perv",
        "pervert",
        "rape",
        "rapist",
        "tart",
        "hussy",
        "cocksucking",
        "dicksucking"
    };

    // 俱樂部命名時的限制。嚴格比對
    private static string[] _invalidNamePool_match_club = { 
        "PRINODOR",
        "GM",
        "telveza",
        "letsvegas",

        "faggot",
        "pussy",
        "bitch",
        "retard",
        "asshole",
        "fag",
        "fucktard",
        "idiot",
        "dumbass",       
        "douchbag",
        "douche",
        "dick",
        "ass",
        "asshat",
        "jerk",
        "fucker",
        "brainless",
        "prick",
        "penis",
        "cock",
        "dickhead",
        "vagina",
        "twat",
        "slut",
        "whore",
        "snatch",
        "cum",
        "semen",
        "vag",
        "Guest",
        "Fuck",
        "Suck", 
        "shit",
        "cunt",
        "cocksucker",
        "motherfucker",
        "damn",
        "tits",        
        "cooch",
        "poop",
        "crap",
        "dumb",
        "gross",
        "bastard",
        "fugly",
        "prostitute",
        "homo",
        "queer",
        "hooker",
        "skank",
        "tramp",
        "pimp",
        "bullshit",
        "bullshitting",
        "horseshit",
        "bullcrap",
        "douch",
        "boobs",
        "titties",
        "shithead",
        "moron",
        "dipshit",
        "moronic",
        "silly",
        "slag",
        "stupid",
        "heck",
        "darn",
        "WTF",
        "WTH",
        "fuck", 
        "heck",
        "mofo",
        "bitch",
        "ass",
        "shit",
        "turd",
        "piss",
        "pee",
        "poo",
        "wee",
        "butt",
        "urinate",
        "perv",
        "pervert",
        "rape",
        "rapist",
        "tart",
        "hussy",
        "cocksucking",
        "dicksucking"
    };

    /// <summary>
    /// Returns the shared array, not a copy, and Validate reads that same array, so editing an
    /// entry through this getter changes what Validate rejects. Matching ignores case and
    /// surrounding spaces, because both sides are trimmed and lowercased.
    /// </summary>
    public static string[] invalidNamePool_match
    {
        get
        {
            return _invalidNamePool_match;
        }
    }

    /// <summary>
    /// The club pool is the player pool without hell, ugly, bag and jugs; Validate uses it when
    /// isClub is true.
    /// </summary>
    public static string[] invalidNamePool_match_club
    {
        get
        {
            return _invalidNamePool_match_club;
        }
    }

    // 巨比對. 比較寬鬆的限制
    private static string[] _invalidNamePool_include = {
        "幹",
        "肏",
        "lanravio",
        "拉斯維加斯",
        "fenlerex",
        "娛樂城",        
        "儲值",
        "買",
        "賣",
        "遊戲點數"
    };

    /// <summary>
    /// These entries are tested as substrings of the whole lowercased name, so they are rejected
    /// even inside a longer word; the getter returns the shared array.
    /// </summary>
    public static string[] invalidNamePool_include
    {
        get
        {
            return _invalidNamePool_include;
        }
    }

    // nick Name that we use to validate
    public static string Validate(string input, bool isClub = false)
    {
        // Step 1: Collect the multi-byte UTF8 characters of the input
        List<cs_emojiutf8_data_xml> invalidCharacters = new List<cs_emojiutf8_data_xml>();
        // A null input throws here, because Encoding.GetBytes rejects a null string, before any
        // code can be returned.
        byte[] utf8_bytes = System.Text.Encoding.UTF8.GetBytes(input);

        // codePointLen is the byte length of the character being assembled and step counts how
        // many of its bytes have been read. They are equal only when a two- or three-byte
        // character is complete. An ASCII byte sets them to 1 and 0, which never match, so
        // single-byte characters are never collected.
        byte codePointLen = 1;
        byte step = 0;

        // The lead byte and up to two continuation bytes of the character being assembled; bt3
        // stays 0 for a two-byte character.
        byte bt = 0;
        byte bt2 = 0;
        byte bt3 = 0;
        
        for (int i = 0; i < utf8_bytes.Length; i++)
        {

            byte utFBytes = utf8_bytes[i];

            // This test comes first because a four-byte lead byte also passes the three- and
            // two-byte masks below. Such a byte ends validation at once, ahead of the emoji, blank
            // and word checks.
            if ((utFBytes & codePointFlag4) == codePointFlag4)
            {
                return "4byteutf8";
            }

            // A finished character is stored only when the next byte arrives, before that byte
            // overwrites bt, bt2 and bt3. Its position in the list becomes its id.
            if (codePointLen == step)
            {                
                invalidCharacters.Add(new cs_emojiutf8_data_xml((byte)invalidCharacters.Count, codePointLen, bt, bt2, bt3 ));
                codePointLen = 1;
                step = 0;

                bt = 0;
                bt2 = 0;
                bt3 = 0;
            }
            

            // The three-byte mask is tested before the two-byte one because any byte matching 0xE0
            // also matches 0xC0.
            if ((utFBytes & codePointFlag3) == codePointFlag3)
            {
                codePointLen = 3;                
                step = 1;
                bt = utFBytes;

                bt2 = 0;
                bt3 = 0;
            }
            else if ((utFBytes & codePointFlag2) == codePointFlag2)
            {
                codePointLen = 2;                
                step = 1;
                bt = utFBytes;

                bt2 = 0;
                bt3 = 0;
            }            
            else if (utFBytes < 0x80)
            {
                codePointLen = 1;
                step = 0;

                bt = 0;
                bt2 = 0;
                bt3 = 0;
            }    
            else
            {
                // Continuation bytes (0x80 to 0xBF) fill bt2 and then bt3. One that arrives when
                // no multi-byte character is open, such as right after an ASCII byte or a finished
                // character, only logs an error and changes nothing.
                switch (step)
                {
                    case 1:
                        bt2 = utFBytes;
                        step++;                        
                        break;
                    case 2:
                        bt3 = utFBytes;
                        step++;
                        break;
                    default:
                        UnityEngine.Debug.LogError("utf8 parse error. step: " + step + " bt: " + utFBytes);
                        break;

                }                
            }                         
        }

        // Catches a multi-byte character at the very end of the input, since the in-loop store
        // fires only on a following byte. For example, é is C3 A9: C3 sets length 2 and step 1, A9
        // moves step to 2, the loop ends, and this stores id 0 with bytes C3, A9, 0.
        if (codePointLen == step)
        {
            invalidCharacters.Add(new cs_emojiutf8_data_xml((byte)invalidCharacters.Count, codePointLen, bt, bt2, bt3 ));
        }

        int cEmojiCount = cs_xml_data.getInstance.getEmojiCount();

        foreach (cs_emojiutf8_data_xml character in invalidCharacters)
        {                     
            // Each collected character is compared with emoji entries 0 to getEmojiCount() - 1 in
            // order. A null entry stops the scan for that character only, and the next character
            // starts again at 0.
            for (int k = 0; k < cEmojiCount; k++ )
            {               
                cs_emojiutf8_data_xml emojiData = cs_xml_data.getInstance.getEmojiUtf8Data(k);
                if (emojiData == null)
                {
                    UnityEngine.Debug.LogWarning("emoji xml data is null");
                    break;
                }

                if (character.IsIdenticalTo(emojiData))
                {
                    return "2or3byteutf8";
                }
            }            
        }

        // Trim removes leading and trailing whitespace, so a name of only spaces returns empty
        // here.
        if (input.Trim().Equals(string.Empty))
        {
            return "empty";
        }

        // Splits only on space, question mark and exclamation mark. Adjacent separators give empty
        // words, which match no pool entry, and other punctuation stays attached, so "gm." does
        // not equal GM.
        string[] strWords = input.Split(new char[] { ' ', '?', '!' });

        if (string.IsNullOrEmpty(input))
        {
            return "empty2";
        }

        // The test does not depend on j0, so each include entry is checked against the full
        // trimmed, lowercased name. A name with an entry between other letters still returns that
        // entry.
        for (int i0 = 0; i0 < _invalidNamePool_include.Length; i0++)
        {
            for (int j0 = 0; j0 < strWords.Length; j0++)
            {
                if (input.Trim().ToLower().Contains(_invalidNamePool_include[i0].Trim().ToLower()))
                {
                    return _invalidNamePool_include[i0];
                }
            }
        }

        // isClub only chooses which exact-match pool applies; the byte, blank and include checks
        // are the same for both.
        string[] MatchNamePool;
        if (isClub)
        {
            MatchNamePool = _invalidNamePool_match_club;
        }
        else
        {
            MatchNamePool = _invalidNamePool_match;
        }

        // Pool order decides which entry is reported when several match, and the entry comes back
        // with its stored casing. For example, "x gm" splits into x and gm, and gm equals GM, so
        // the result is GM.
        for (int i = 0; i < MatchNamePool.Length; i++)
        {
            for (int j = 0; j < strWords.Length; j++)
            {
                if (strWords[j].Trim().ToLower().Equals(MatchNamePool[i].Trim().ToLower()))
                {
                    return MatchNamePool[i];
                }                
            }
        }        

        // An empty result means the name passed every check.
        return string.Empty;         
    }
}
