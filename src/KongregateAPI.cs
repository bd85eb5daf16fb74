/*
 * Connects the game to the Kongregate browser page. Awake keeps one persistent instance, Start
 * asks the page to initialise its API, and the OnKongregateAPILoaded callback fills in the user
 * fields. With debugmode on, OnGUI shows the connection state and lets a stat name and a value
 * from 0 to 10 be submitted. Each scene load also submits the shop's cash under the same stat
 * name.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class KongregateAPI : MonoBehaviour
{
    public bool debugmode = true;
    public bool isKongregate;
    public int userId;
    public static string username = "Guest";
    public string gameAuthToken = string.Empty;
    public bool primaryScript;
    public string stat = "stat";
    public int statValue;

    public virtual void OnKongregateAPILoaded(object userInfoString)
    {
        isKongregate = true;

        Debug.Log("ON KONG");

        // The callback string is split on the '|' character into user id, user name and auth
        // token; fewer than three fields throws.
        var info = ((string)userInfoString).Split("|"[0]);

        userId = UnityBuiltins.parseInt(info[0]);
        username = info[1];
        gameAuthToken = info[2];
    }

    public virtual void OnGUI()
    {
        if ((debugmode == true))
        {
            if ((isKongregate == true))
            {
                GUILayout.Label("Connected!");
                GUILayout.Label(("UserID: " + userId));
                GUILayout.Label(("UserName: " + username));
                GUILayout.Label(("gameAuthToken: " + gameAuthToken));
            } else
            {
                GUILayout.Label("Not Connected");
            }
            GUILayout.BeginHorizontal();
            stat = GUILayout.TextField(stat, GUILayout.Width(100));
            if ((GUILayout.Button("-") == true))
            {
                statValue = Mathf.Max(0, (statValue - 1));
            }
            GUILayout.Label(Convert.ToString(statValue));
            if ((GUILayout.Button("+") == true))
            {
                statValue = (statValue + 1);
            }
            // The clamp runs after the + button, so at 10 a press goes to 11 and back to 10 in the
            // same pass.
            if ((statValue > 10))
            {
                statValue = 10;
            }
            if ((GUILayout.Button("sumbit stat!") == true))
            {
                Application.ExternalCall("kongregate.stats.submit", stat, statValue);
            }
            GUILayout.EndHorizontal();
        }
    }

    public virtual void Awake()
    {
        var prime = false;
        // The search includes this instance. Any one already marked primary, such as the copy kept
        // from an earlier scene, makes this one the duplicate.
        var otherProxies = ((KongregateAPI[])UnityEngine.Object.FindObjectsOfType(typeof(KongregateAPI)));
        for (int i = 0; (i < otherProxies.Length); i = (i + 1))
        {
            if ((otherProxies[i].primaryScript == true))
            {
                prime = true;
            }
        }
        if ((prime == true))
        {
            Destroy(gameObject);
        } else
        {
            primaryScript = true;
        }
        DontDestroyOnLoad(this);
    }

    public virtual void Start()
    {
        // Passes the object name KongregateAPI and this component's callback method. The guard
        // skips the call when the page has no kongregateUnitySupport.
        Application.ExternalEval((("if(typeof(kongregateUnitySupport) != \'undefined\'){" + " kongregateUnitySupport.initAPI(\'KongregateAPI\', \'OnKongregateAPILoaded\');") + "}"));
    }

    public virtual void OnLevelWasLoaded()
    {
        // Every loaded scene needs a masterGameObject with a shop component, or this throws.
        statValue = ((shop)GameObject.Find("masterGameObject").GetComponent("shop")).cash;
        Application.ExternalCall("kongregate.stats.submit", stat, statValue);
    }

    public virtual void Main()
    {
    }
}
