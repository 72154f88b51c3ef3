/*
 * Holds a fixed pool of opponent names and picks which of them are used. The static constructor
 * fills opponentNames once; shuffleOpponentIndexes draws CheckPositionManager.oppLength indexes
 * into that pool and saves them to PlayerPrefs as a semicolon-separated string, and
 * getSelectedOpponentsIndexes reads that string back. The save must happen before the read, and
 * both must see the same oppLength. The component's Awake, Start and Update do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class OpponentsNameScript : MonoBehaviour
{
    /// <summary>
    /// Holds 164 entries, indexes 0 to 163, which is exactly the range drawn in
    /// shuffleOpponentIndexes; adding or removing names means changing that bound with them.
    /// </summary>
    public static List<string> opponentNames;
    void Awake()
    {

    }
    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// The runtime runs a static constructor once, before opponentNames or any static method is
    /// first used, so the list is ready without an instance in the scene.
    /// </summary>
    static OpponentsNameScript()
    {
        List<string> nameList = new List<string>();

        nameList.Add("Jhon");/*********0*/
        nameList.Add("Chris");
        nameList.Add("Napolen I");
        nameList.Add("Geraro");
        nameList.Add("chaplin");/******/
        nameList.Add("Lamarr");/********5*/
        nameList.Add("Napolen II");/*******/
        nameList.Add("Geraro M");/***********/
        nameList.Add("Bunk ");
        nameList.Add("Adolt");/***********/
        nameList.Add("Nabeek");/***************10*/
        nameList.Add("Sundar");
        nameList.Add("ka mon");/*********/
        nameList.Add("hitler");
        nameList.Add("rajak");/*******/
        nameList.Add("Kapoor");/***********15*/
        nameList.Add("Tina");
        nameList.Add("Ashlam");
        nameList.Add("Naymore");/*******/
        nameList.Add("Jack");
        nameList.Add("Yukawa");/***************20*/
        nameList.Add("Akmal");
        nameList.Add("Marymore");
        nameList.Add("Ming");/*********/
        nameList.Add("Stallin");/*********/
        nameList.Add("Dave");/*********25*/
        nameList.Add("Camerin");
        nameList.Add("Rocky");
        nameList.Add("Stiffer");/********/
        nameList.Add("Bekam");/*******/
        nameList.Add("Cameron");/******30*/
        nameList.Add("pengie");/****************/
        nameList.Add("Harry");
        nameList.Add("Chris");
        nameList.Add("Erac");/*******/
        nameList.Add("Paba");/*******35*/
        nameList.Add("Potter");
        nameList.Add("Lamarr");
        nameList.Add("Caton");/*******/
        nameList.Add("Picaso");/*********/
        nameList.Add("Roh mon");/*****40*/
        nameList.Add("Angela");/**************/
        nameList.Add("Al salmani");/********/
        nameList.Add("Zehra");/************/
        nameList.Add("Rahman");/***********/
        nameList.Add("Marken");/*******/
        nameList.Add("Salman");/***45*/
        nameList.Add("Mirza");/*******/
        nameList.Add("Hikaru");/*******/
        nameList.Add("Al Jassmi");/**********/
        nameList.Add("Almeda Sr");/*******/
        nameList.Add("Deng");/******50*/
        nameList.Add("Yuzuki");/************/
        nameList.Add("Jasmin");/************/
        nameList.Add("Almeda Jr");/****/
        nameList.Add("Yifei");/*******/
        nameList.Add("Puttin");/******55*/
        nameList.Add("Danny");/**********/
        nameList.Add("Renold");/*******/
        nameList.Add("Bratman");/*********/
        nameList.Add("Vlado");/*******/
        nameList.Add("Dan cage");/******60*/
        nameList.Add("Ryat");/**************/
        nameList.Add("Bratty");
        nameList.Add("J Diana");
        nameList.Add("Alexa");/********/
        nameList.Add("Tony");/***65*/
        nameList.Add("Enrich");/***************/
        nameList.Add("Diaz");/**************/
        nameList.Add("Phoenix");/**************/
        nameList.Add("Parkour");
        nameList.Add("Igloses");/******70*/
        nameList.Add("Einstein");/********/
        nameList.Add("Albert");/************/
        nameList.Add("Akbar");/************/
        nameList.Add("Kumar");
        nameList.Add("Austin");/*****75*/
        nameList.Add("Steve");/***************/
        nameList.Add("Ismail");/************/
        nameList.Add("Rajiv");/*************/
        nameList.Add("Hideki ");/*********/
        nameList.Add("Sultan");/*******80*/
        nameList.Add("Ayrto");/**************/
        nameList.Add("Yao Li");/************/
        nameList.Add("Uttadam");/***************/
        nameList.Add("Al Nayan");/********/
        nameList.Add("Antonio");
        nameList.Add("Mao yan");/*********/
        nameList.Add("Mary");
        nameList.Add("Elta");/*******/
        nameList.Add("Justy");
        nameList.Add("hammath");/***********/
        nameList.Add("Erika");
        nameList.Add("Jhonny");
        nameList.Add("trutendo");/******/
        nameList.Add("Qing Go");/*******/
        nameList.Add("Adel");/********/
        nameList.Add("Scott");/********/
        nameList.Add("charen");/*******/
        nameList.Add("penolo");/********/
        nameList.Add("styles");/**********/
        nameList.Add("Vega");/*******/
        nameList.Add("charlen");/********/
        nameList.Add("penolope");/**********/
        nameList.Add("jun hyne");/********/
        nameList.Add("Sebastain");/********/
        nameList.Add("Hala ali");
        nameList.Add("Sindhu");/********/
        nameList.Add("jun hyne");/**********/
        nameList.Add("Veetene");/*******/
        nameList.Add("Shams ali");/********/
        nameList.Add("Nisha");/*******/
        nameList.Add("Yusuke");/*******/
        nameList.Add("Lubna");
        nameList.Add("Ronado");/*********/
        nameList.Add("peng");/**********/
        nameList.Add("Kagawa");/*********/
        nameList.Add("Khalid");/********/
        nameList.Add("souka");/*******/
        nameList.Add("Ming");/**********/
        nameList.Add("Alexander");/**********/
        nameList.Add("Jk rowl");/**********/
        nameList.Add("T Weekan");/********/
        nameList.Add("Hugo");/********/
        nameList.Add("Alex");/********/
        nameList.Add("Roman");/********/
        nameList.Add("shevska");/********/
        nameList.Add("Jackson");/********/
        nameList.Add("Christo");/********/
        nameList.Add("Eendrick");/********/
        nameList.Add("Margott ");/********/
        nameList.Add("Fransisco");/********/
        nameList.Add("Bey suza");/********/
        nameList.Add("Fredrick");/********/
        nameList.Add("shaly");/********/
        nameList.Add("Azhar");/********/
        nameList.Add("Shinji");/********/
        nameList.Add("Ayesha");/********/
        nameList.Add("Peta");/********/
        nameList.Add("Jintao");/********/
        nameList.Add("Dmitri");/********/
        nameList.Add("Geldon");/********/
        nameList.Add("Justin B");/********/

        nameList.Add("Rosa");/********/
        nameList.Add("Zayn myke");/********/
        nameList.Add("N Sinatra");/********/
        nameList.Add("Thomas");/********/
        nameList.Add("Rafael");/********/
        nameList.Add("Kim jong");/********/
        nameList.Add("Muller");/********/
        nameList.Add("Ali hast");/********/
        nameList.Add("Rahul");/********/
        nameList.Add("Fujitani");/********/
        nameList.Add("Mansour");/********/
        nameList.Add("Joes");/********/
        nameList.Add("Bingning");/********/
        nameList.Add("Peter");/********/
        nameList.Add("Victoriya");/********/

        nameList.Add("brittney");/********/

        nameList.Add("Kyro wan");/********/

        nameList.Add("Gordon");/********/
        nameList.Add("Frank");/********/
        nameList.Add("Paulin");/********/

        nameList.Add("Lorres");/********/

        opponentNames = nameList;
    }

    //For Shuffle Opponents Unique Index.
    public static void shuffleOpponentIndexes()
    {
        /* 
         * This Method is used to shuffle the Opponents index no. 
         * to select the Random Names.
        */
        int[] indexes = new int[CheckPositionManager.oppLength];
        // rejected = 1 means the candidate must be drawn again.
        int rejected = 0;

        string shuffledOpponents = string.Empty;
        // With oppLength 5 there are six slots, 1 to 6; a SelectedFlag of 3 rules out slot 2, so
        // the five picks fill slots 1, 3, 4, 5 and 6, one each. If SelectedFlag was never saved,
        // GetInt returns 0, the excluded slot is -1 and no slot is ruled out.
        for (int i = 0; i < CheckPositionManager.oppLength; i++)
        {
            //generate Element
            do
            {
                // Each pick is drawn again until it passes every check, so a pick may take many
                // draws.
                rejected = 0;
                // Random.Range with int arguments excludes the upper bound, so indexes fall in 0
                // to 163, one per entry of opponentNames.
                indexes[i] = Random.Range(0, (164));
                //check for Duplicate
                for (int j = 0; j < i; j++)
                {
                    // Rejects a value equal to an earlier one, or one in the same slot (index %
                    // (oppLength + 1) + 1), or one whose slot equals SelectedFlag - 1. Example:
                    // oppLength 5 and index 12 give slot 1.
                    if (indexes[i] == indexes[j] || (indexes[i] % (CheckPositionManager.oppLength + 1) + 1) == (indexes[j] % (CheckPositionManager.oppLength + 1) + 1) || (indexes[i] % (CheckPositionManager.oppLength + 1) + 1) == PlayerPrefs.GetInt("SelectedFlag") - 1)
                    {
                        rejected = 1;
                        break;
                    }
                }
                // For the first pick the inner loop does not run, so the SelectedFlag slot check
                // is repeated here.
                if (i == 0 && (indexes[i] % (CheckPositionManager.oppLength + 1) + 1) == PlayerPrefs.GetInt("SelectedFlag") - 1)
                {
                    rejected = 1;
                }
            } while (rejected == 1);

            // Every index is followed by ';', so the string ends with a separator, for example
            // "12;40;3;".
            shuffledOpponents += indexes[i].ToString() + ";";
        }
        // Overwrites any earlier selection saved under this key.
        PlayerPrefs.SetString("SelectedOpponentNameIndexes", shuffledOpponents);
    }

    public static List<int> getSelectedOpponentsIndexes()
    {
        /* 
         * This Method is used to Get the Randomly shuffled Opponent Indexes.
        */
        string storedIndexes = PlayerPrefs.GetString("SelectedOpponentNameIndexes");
        List<int> opponentIndexList = new List<int>();
        // Splitting on the trailing ';' leaves an empty last item, which the loop never reaches
        // because it reads only oppLength items. If nothing was saved, the split gives one empty
        // string and int.Parse throws; if fewer than oppLength items were saved, the list index
        // throws.
        List<string> oppIndexList = new List<string>(storedIndexes.Split(';'));
      
        for (int i = 0; i < CheckPositionManager.oppLength; i++)
        {
            opponentIndexList.Add(int.Parse(oppIndexList[i]));
        }
        return opponentIndexList;

    }
}
