/*
 * Puts text on this object's UILabel, either looked up by string id through the DB manager or set
 * directly, in play mode and in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Lable_pre : ViewBase
{
    UILabel m_lab;
    public string LabTest = string.Empty;
    /// <summary>
    /// -1 means no id, so LabTest is shown as it is.
    /// </summary>
    public int LabStrId = -1;

    public void F_SetLabId(int StrId)
    {
        safeUseDB();
        this.LabStrId = StrId;
        ShowLabStr();
    }

    public void F_SetLabStr(string str)
    {
        // Clearing the id stops a later ShowLabStr from replacing this text with a looked-up
        // string.
        LabStrId = -1;
        LabTest = str;
        SetPatchText();
    }

    void Start()
    {
        safeUseDB();
        m_lab = gameObject.GetComponent<UILabel>();
        ShowLabStr();
    }

    void Update()
    {
    }

    void ShowLabStr()
    {

        if (LabStrId != -1)
        {
            if(m_ControlMgr.m_DBMgr.m_StringConfig != null)
            {
            LabTest = m_ControlMgr.m_DBMgr.F_GetStrById(LabStrId);
            SetPatchText();
            }
        }

        else SetPatchText();
        
    }

    /// <summary>
    /// 设置界面显示文字
    /// </summary>
    void SetPatchText()
    {
        // m_lab is set only in Start, so earlier calls change only LabTest.
        if (m_lab)
        {
            m_lab.text = LabTest;
        }
    }
}
