/*
 * Holds the player's nation, level, outfit, name and stats. The constructor reads nation, outfit
 * and level from ES2 storage, and Destroy writes them back.
 */
using UnityEngine;

public class PlayerProfil
{
	public enum eNation
	{
	  ALLEMAGNE,
	  AUTRICHE,
	  AUSTRALIE,
	  CANADA,
	  CHINE,
	  COREE,
	  CROATIE,
	  ESPAGNE,
	  FRANCE,
	  FINLANDE,
	  ITALIE,
	  NORVEGE,
	  PAYSBAS,
	  POLOGNE,
	  RUSSIE,
	  SLOVENIE,
	  SUEDE,
	  SUISSE,
	  UK,
	  US
	} ;

	public enum eLevel
	{
	  AMATEUR,
	  PRO,
	  CHAMPION,
	} ;

	public PlayerProfil()
	{
	  Stats = new sStats();
	  Name = "You";
	  Nation = eNation.US;

        // Any exception while loading is swallowed, so the defaults stay: US, AMATEUR and outfit
        // 0.
        try
        {
            LoadData();
        }
        catch
        {
            
        }
    }

	public eNation Nation
	{
	    get;
	  set;
	}
	
	public eLevel Level
	{
	    get;
	  set;
	}

	public sStats Stats
	{
	    get;
	  set;
	}

	public string Name
	{
	    get;
	  set;
	}

    public int Outfit
    {
        get;
        set;
    }

	public void Destroy()
	{
        // The enums are stored as uint and cast back on load, so reordering eNation or eLevel
        // changes what saved values mean.
        ES2.Save((uint)Nation, "nation");
        ES2.Save(Outfit, "outfit");
        ES2.Save((uint)Level, "level");
	}

	void LoadData()
	{
	  if ( ES2.Exists( "nation" ) )
        Nation = (eNation)ES2.Load<uint>("nation");

	  if (ES2.Exists("outfit"))
        Outfit = ES2.Load<int>("outfit");

	  if ( ES2.Exists("level" ) )
        Level = (eLevel)ES2.Load<uint>("level");
	}
}
