/*
 * Shows one skill's name, its value against the level cap and a progress bar, and redraws after
 * each purchase through its UpgradeSkillButton. Awake hands the skill to the button and subscribes
 * init to the button's event before the first draw. getSkillCap sets one maximum for every skill,
 * based on the player level.
 */
using UnityEngine;

public class UpgradeZone : MonoBehaviour {

    public enum eSkill
    {
        STARTSPEED,
        BALANCE,
        TECHNICAL,
        POWER,
        MAXSPEED
    }

    public UILabel _mainLabel;
    public UILabel _progressionLabel;
    public UISprite _frontBar;
    public UpgradeSkillButton _button;
    public eSkill _skill;

    void Awake()
    {
        // Awake runs before the button's Start, so the skill is already set when Start first reads
        // the price.
        _button.Skill = _skill;
        _button.initUpgradeZone += init;
        init();
    }

    public void init()
    {
        // Each skill has its own display name, for example BALANCE shows as AERODYNAMICS and
        // TECHNICAL as STEERING.
        switch (_skill)
        {
            case eSkill.STARTSPEED:
                initStartSpeed();
                break;
            case eSkill.BALANCE:
                initBalance();
                break;
            case eSkill.TECHNICAL:
                initTechnical();
                break;
            case eSkill.POWER:
                initPower();
                break;
            case eSkill.MAXSPEED:
                initMaxSpeed();
                break;
        }
    }

    private void initStartSpeed()
    {
        _mainLabel.text = "START SPEED";
        _progressionLabel.text = RunTimeData.Instance.Profil.Stats.StartSpeed + " / " + getSkillCap();
        // The bar reaches 600 units at the cap. With cap 15 each point adds 40, so 10 points give
        // 400. Cap 30 gives 20 per point and cap 50 gives 12.
        _frontBar.width = RunTimeData.Instance.Profil.Stats.StartSpeed * (600/getSkillCap());
    }

    private void initBalance()
    {
        _mainLabel.text = "AERODYNAMICS";
        _progressionLabel.text = RunTimeData.Instance.Profil.Stats.Balance + " / " + getSkillCap();
        _frontBar.width = RunTimeData.Instance.Profil.Stats.Balance * (600/getSkillCap());
    }

    private void initTechnical()
    {
        _mainLabel.text = "STEERING";
        _progressionLabel.text = RunTimeData.Instance.Profil.Stats.Technical + " / " + getSkillCap();
        _frontBar.width = RunTimeData.Instance.Profil.Stats.Technical * (600/getSkillCap());
    }

    private void initPower()
    {
        _mainLabel.text = "ACCELERATION";
        _progressionLabel.text = RunTimeData.Instance.Profil.Stats.Power + " / " + getSkillCap();
        _frontBar.width = RunTimeData.Instance.Profil.Stats.Power * (600/getSkillCap());
    }

    private void initMaxSpeed()
    {
        _mainLabel.text = "MAX SPEED";
        _progressionLabel.text = RunTimeData.Instance.Profil.Stats.MaxSpeed + " / " + getSkillCap();
        _frontBar.width = RunTimeData.Instance.Profil.Stats.MaxSpeed * (600/getSkillCap());
    }

    public static int getSkillCap()
    {
        // Levels other than PRO and CHAMPION get a cap of 15.
        switch (RunTimeData.Instance.Profil.Level)
        {
            case PlayerProfil.eLevel.PRO:
                return 30;
            case PlayerProfil.eLevel.CHAMPION:
                return 50;
            default:
                return 15;
        }
    }
}
