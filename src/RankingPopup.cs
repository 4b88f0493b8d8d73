/*
 * Popup for the platform sign-in service. Start lays out the leaderboard and achievement buttons
 * and reads the plugin's connection status into m_currState, which also decides whether the toggle
 * button says Login or Logout. OnClickLogOut first requires network access, then uses both the
 * live connection and m_currState to choose between disconnecting, connecting or only updating the
 * label.
 */
using UnityEngine;

public class RankingPopup : UIBase
{   
    enum eState
    {
        None        = 0,
        Login       = 1,
        Logout      = 2,
        Connecting  = 3,

        Count,
    }

    public UILabel          m_title;
    public GameObject       m_btnLeaderBoard;
    public UILabel          btnLeaderBoardLabel;
    public GameObject       m_btnAchievement;
    public UILabel          btnAchievementLabel;
    public GameObject       m_btnLogin;
    public UILabel          btnLogOutLabel;

    /// <summary>
    /// Only Login and Logout are ever assigned, and the label always shows the action opposite to
    /// this state.
    /// </summary>
    private eState          m_currState = eState.None;

    public void Start()
    {
        m_title.text = LocalizeManager.instance.Get("GooglePlay");
        m_btnLeaderBoard.transform.localPosition = new Vector3(0f, 130f, 0f);
        m_btnAchievement.transform.localPosition = new Vector3(0f, 10f, 0f);
        m_btnLogin.gameObject.SetActive(true);

        btnLeaderBoardLabel.text = LocalizeManager.instance.Get("LeaderBoard");
        btnAchievementLabel.text = LocalizeManager.instance.Get("Achievement");

        if (PluginManager.instance.CheckConnection())
        {
            m_currState = eState.Login;
            btnLogOutLabel.text = LocalizeManager.instance.Get("Logout");
        }
        else
        {
            m_currState = eState.Logout;
            btnLogOutLabel.text = LocalizeManager.instance.Get("Login");
        }
    }

    public void OnClickLeaderBoard()
    {
        PluginManager.instance.ShowLeaderBoardUI();
    }

    public void OnClickAchievement()
    {
        PluginManager.instance.ShowAchievementUI();    
    }

    public void OnClickLogOut()
    {
        if (!GameManager.instance.CheckNetwork())
        {
            ShowNetworkFailPopup();
            return;
        }

        // When connected, the Login state disconnects; the Logout state only flips to Login
        // without any plugin call, since the plugin is already connected.
        if (PluginManager.instance.CheckConnection())
        {
            switch (m_currState)
            {
                case eState.Login:
                    PluginManager.instance.DisConnect();
                    m_currState = eState.Logout;
                    btnLogOutLabel.text = LocalizeManager.instance.Get("Login");
                    break;
                case eState.Logout:
                    m_currState = eState.Login;
                    btnLogOutLabel.text = LocalizeManager.instance.Get("Logout");
                    break;
            }
        }
        else
        {
            // When not connected, the Login state only flips to Logout. The Logout state calls
            // Connect and then rereads the connection, so the state stays Logout unless the
            // connection is up right away.
            switch (m_currState)
            {
                case eState.Login:
                    m_currState = eState.Logout;
                    btnLogOutLabel.text = LocalizeManager.instance.Get("Login");
                    break;
                case eState.Logout:
                    PluginManager.instance.Connect();
                    m_currState = PluginManager.instance.CheckConnection() ? eState.Login : eState.Logout;
                    btnLogOutLabel.text = LocalizeManager.instance.Get(PluginManager.instance.CheckConnection() ? "Logout" : "Login");
                    break;
            }
        }
    }

    void ShowNetworkFailPopup()
    {
        // Registers this popup with the popup manager's history before showing the shared message
        // popup with the network-failure text.
        PopupManager.instance.AddHistoryPopup(gameObject);

        var popup = PopupManager.instance.Show<CommonPopup>(true);
        popup.Init(LocalizeManager.instance.Get("Networks"), LocalizeManager.instance.Get("NetworkConnectionIsUnstable"));
    }
}
