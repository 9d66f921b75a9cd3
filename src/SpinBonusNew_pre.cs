/// <summary>
/// The spin bonus of the form that counts its symbols: the prize as SpinBonus shows it, and the count
/// (v_SpinBonusNum).
/// </summary>
public class SpinBonusNew_pre : SpinBonus_pre
{
    public UILabel CountNum;

    public override void F_ShowAlert(string Parameter)
    {
        base.F_ShowAlert(Parameter);
        CountNum.text = m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonusNum.ToString();
    }
}
