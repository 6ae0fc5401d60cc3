/*
 * Holds the season level, current track, and a ranking of (id, points) pairs. ES2 saves them under
 * two keys: "ssninfo" holds "level;track" and "ssnrkg" holds the ranking as a dictionary.
 * initRanking gives each player its array index as id, adds an entry keyed 19, and starts every
 * entry at zero. Position and sorted-list queries re-sort by points first.
 */
using System;
using System.Collections.Generic;

/*
 * 
 * Season data class
 * this class handle all the season data
 * 
 */ 


public class sSeason{

	private PlayerProfil.eLevel _level;
	private int _currentTrack;
	private List<KeyValuePair<int,int>> _ranking;

	public sSeason ()
	{

	}

	public PlayerProfil.eLevel Level{
		set{_level = value;}
		get{return _level;}
	}
	public int CurrentTrack{
		set{_currentTrack = value;}
		get{return _currentTrack;}
	}
	public List<KeyValuePair<int,int>> Ranking{
		get{return this._ranking;}
		set{_ranking = value;}
	}

	public void rebuildRanking ()
	{
		_ranking.Sort(sortList);
	}

	static int sortList(KeyValuePair<int,int> a, KeyValuePair<int,int> b)
	{
	                // b is compared with a, so the sort runs from most points to fewest.
	                return (b.Value.CompareTo(a.Value));
	}

	public void save()
	{
		Dictionary<int,int> rankingDico = new Dictionary<int, int>();

		ES2.Save<string>(
			((int)_level).ToString()+";"+_currentTrack.ToString(),
			"ssninfo"
			);

		for(int i=0;i<_ranking.Count;i++)
		{
			// Dictionary.Add throws if two entries share an id.
			rankingDico.Add(_ranking[i].Key,_ranking[i].Value);
		}

		ES2.Save<int,int>(rankingDico,"ssnrkg");

	}

	public void load()
	{
		Dictionary<int,int> rankingDico = ES2.LoadDictionary<int,int>("ssnrkg");
		string  info = ES2.Load<string> ("ssninfo");
		// The info string needs both fields: "1;3" loads level 1 and track 3.
		string[] infos = info.Split(new char[]{';'});


		_ranking=new List<KeyValuePair<int, int>>();
		// Entries come back in dictionary order, so the ranking is only ordered after a later
		// sort.
		foreach(KeyValuePair<int,int> kvp in rankingDico)
		{
			_ranking.Add(kvp);
		}

		_level		=	(PlayerProfil.eLevel)int.Parse(infos[0]);
		_currentTrack		=	int.Parse(infos[1]);
	}

	public void addPoints(int playerID,int points)
	{
		for(int i=0;i<_ranking.Count;i++)
		{
			if(_ranking[i].Key == playerID)
			{
				// KeyValuePair cannot be changed in place, so the entry is replaced. An unknown id
				// changes nothing.
				_ranking[i]=new KeyValuePair<int,int>(playerID,_ranking[i].Value+points);
				break;
			}
		}
	}

	public void removePoints(int player,int points)
	{
		for(int i=0;i<_ranking.Count;i++)	
		{
			if(_ranking[i].Key == player)
			{
				_ranking[i]=new KeyValuePair<int, int>(player, _ranking[i].Value - points);
				break;
			}
		}
	}

	public void initRanking(string[] players)
	{
		_ranking = new List<KeyValuePair<int, int>>();

		for(int i=0;i<players.Length;i++)
		{
			_ranking.Add(new KeyValuePair<int, int>(i,0));
		}

		_ranking.Add(new KeyValuePair<int, int>(19,0));

	}

	public int getPlayerPosition()
	{
		// Gives the 1-based position of key 19 after sorting, or 0 if it is absent.
		int r=1;

		rebuildRanking();
		foreach(KeyValuePair<int, int> kvp in _ranking)
		{
			if(kvp.Key == 19){ return r;}
			r++;
		}


		return 0;
	}

	public List<KeyValuePair<int, int>> getRankingSorted ()
	{
		rebuildRanking ();

		return _ranking;
	}

}
