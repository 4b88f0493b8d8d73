/*
 * Shows a confirmation popup that summarizes a server save before it is loaded. Init keeps the
 * encrypted save string, decrypts it with the game's save password and parses it as JSON. It then
 * fills the character sprite and an information label with the level, money and grade from the
 * "player" node. Confirm hands the untouched encrypted string to the registered callback once and
 * closes; Cancel just closes.
 */
using UnityEngine;
using SimpleJSON;

public class LoadFromServerPopup : UIBase
{
    public delegate void OnClickConfirmCallback(string saveData);

    public UILabel          m_title;
    public UISprite         m_character;
    public UILabel          m_information;
    public UILabel          m_desc;
    public UILabel          m_btnConfirmLabel;
    public UILabel          m_btnCancelLabel;

    public OnClickConfirmCallback   m_onClickConfirmCallback;

    private string          m_saveData;

    void Start()
    {
        m_title.text = LocalizeManager.instance.Get("LoadFromServer");
        m_desc.text = LocalizeManager.instance.Get("LoadFromServerSuccessDesc");
        m_btnConfirmLabel.text = LocalizeManager.instance.Get("Confirm");
        m_btnCancelLabel.text = LocalizeManager.instance.Get("Cancel");
    }

    public void Init(string saveData)
    {
        m_saveData = saveData;
        // An empty save leaves the character and information unset, and Confirm would then pass
        // that empty value to the callback.
        if (string.IsNullOrEmpty(m_saveData))
        {
            Debug.LogWarning("LoadFromServerPopup:: Init - saveData is null.");
            return;
        }
        string decryptJson = EncryptString.Decrypt(m_saveData, GameManager.SAVE_PASSWORD);
        JSONNode saveNode = JSON.Parse(decryptJson);
        JSONNode playerNode = saveNode["player"];

        int level = playerNode["level"].AsInt;
        int grade = playerNode["grade"].AsInt;
        int subGrade = playerNode["subGrade"].AsInt;
        int money = playerNode["money"].AsInt;

        string charImgPath = GameManager.instance.GetCharacterImgPath(grade, (eSubGrade)subGrade);
        // The character sprite name is the grade's image path with a "_1" suffix.
        m_character.spriteName = string.Format("{0}_1", charImgPath);
        m_information.text = string.Format("Lv. : {0}", level);
        m_information.text += "\n";
        m_information.text += string.Format("{0} : {1}", LocalizeManager.instance.Get("Money"), money);


        string gradeName = string.Empty;
        // Subgrade 0 means none, so only the grade name is shown; otherwise the subgrade's own
        // index picks a name that is placed before the grade name. Example: grade 3 gives the key
        // GradeName03.
        if (subGrade == 0)
        {
            gradeName = LocalizeManager.instance.Get(string.Format("GradeName{0:00}", grade));
        }
        else
        {
            SubGradeData subGradeData = GameManager.instance.GetSubGradeData((eSubGrade)subGrade);
            gradeName = LocalizeManager.instance.Get(string.Format("GradeName{0:00}", subGradeData.index));            
            gradeName += " " + LocalizeManager.instance.Get(string.Format("GradeName{0:00}", grade));
        }

        m_information.text += "\n";
        m_information.text += string.Format("{0} : {1}", LocalizeManager.instance.Get("Grade"), gradeName);
    }

    public void SetOnClickConfirmCallback(OnClickConfirmCallback callback)
    {
        m_onClickConfirmCallback = callback;
    }

    public void OnClickBtnConfirm()
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.ButtonOk);

        if (m_onClickConfirmCallback != null)
        {
            m_onClickConfirmCallback(m_saveData);
            // Cleared after one call so that a repeated click cannot pass the save twice.
            m_onClickConfirmCallback = null;
        }

        Close();
    }

    public void OnClickBtnCancel()
    {
        Close();
    }
}
