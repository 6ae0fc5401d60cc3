/*
 * Buys one point of a skill with tokens and keeps the button's price and progress display current.
 * UpgradeZone sets Skill and subscribes its init to initUpgradeZone in Awake, so each purchase
 * redraws the zone's bar. The cap is read once from UpgradeZone.getSkillCap in Start.
 */
using UnityEngine;
using System;

public class UpgradeSkillButton : MonoBehaviour {

    public UILabel _price;
	public UILabel _progress;

    private UpgradeZone.eSkill _skill;
    public UpgradeZone.eSkill Skill
    {
        set
        {
            _skill = value;
        }
    }

    private int _cap;

	// Use this for initialization
	void Start () 
    {
        _cap = UpgradeZone.getSkillCap();
	    _price.text = getUpgradeCost().ToString();
	}

    public event Action initUpgradeZone;
    
    private void OnClick()
    {
        // A purchase happens only below the cap and with enough tokens, otherwise the click does
        // nothing.
        if (getCurrentValue() < _cap)
        {
            if (RunTimeData.Instance.Token >= getUpgradeCost())
            {
                // Tokens are taken before incrementing, because the cost is derived from the
                // current value and would rise after the increment.
                RunTimeData.Instance.Token -= getUpgradeCost();
                incrementCurrentValue();
                initUpgradeZone();
                refreshButtonState();
                SkiAchOverload.statIncremented();
            }
        }
    }

    /// <summary>
    /// Polling each frame keeps the shown price and the capped state in step with the stats.
    /// </summary>
    private void Update()
    {
        refreshButtonState();
    }

    private int getCurrentValue()
    {
        switch (_skill)
        {
            case UpgradeZone.eSkill.STARTSPEED:
                return RunTimeData.Instance.Profil.Stats.StartSpeed;
            case UpgradeZone.eSkill.BALANCE:
                return RunTimeData.Instance.Profil.Stats.Balance;
            case UpgradeZone.eSkill.TECHNICAL:
                return RunTimeData.Instance.Profil.Stats.Technical;
            case UpgradeZone.eSkill.POWER:
                return RunTimeData.Instance.Profil.Stats.Power;
            default:
                // MAXSPEED, and any value without a case, reads MaxSpeed.
                return RunTimeData.Instance.Profil.Stats.MaxSpeed;
        }
    }
    
    private void incrementCurrentValue()
    {
        switch (_skill)
        {
            case UpgradeZone.eSkill.STARTSPEED:
                RunTimeData.Instance.Profil.Stats.StartSpeed++;
                break;
            case UpgradeZone.eSkill.BALANCE:
                RunTimeData.Instance.Profil.Stats.Balance++;
                break;
            case UpgradeZone.eSkill.TECHNICAL:
                RunTimeData.Instance.Profil.Stats.Technical++;
                break;
            case UpgradeZone.eSkill.POWER:
                RunTimeData.Instance.Profil.Stats.Power++;
                break;
            case UpgradeZone.eSkill.MAXSPEED:
                RunTimeData.Instance.Profil.Stats.MaxSpeed++;
                break;
        }
    }
    
    private int getUpgradeCost()
    {
        // The cost is a fifth of the current value, truncated: 12 costs 2, 25 costs 5, and values
        // 0 to 4 cost 0.
        return getCurrentValue() / 5;
    }

    private void refreshButtonState()
    {
        // Reaching the cap disables the button and turns the progress label red.
        if (getCurrentValue() >= _cap)
        {
            this.transform.GetComponent<UIButton>().isEnabled = false;
            _progress.color = Color.red;
        }
        _price.text = getUpgradeCost().ToString();
    }
}
