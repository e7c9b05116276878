/*
 * Spawns world-space message boxes and two-button queries in front of the player. Each popup types
 * out its text, and its buttons run the caller's action and then destroy the popup. The pose is
 * the player position plus two units along the head's forward direction flattened onto the
 * horizontal plane, lowered by 0.3, keeping only the head's yaw. Each computed pose is stored so a
 * later popup can reuse it through alignLast. AlignToCamera moves an existing object and records
 * its pose the same way. The player is found by name in Start, so placement needs Start to have
 * run first.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public GameObject messageBoxPrefab = null;
    public GameObject queryPrefab = null;

    private GameObject player;
    /// <summary>
    /// Filled on first access by searching the scene; if none is found it stays null and the search
    /// repeats on the next access.
    /// </summary>
    private static UIManager instance;
    public static UIManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<UIManager>();
            }

            return instance;
        }
    }

    /// <summary>
    /// Pose of the most recent placement, reused when alignLast is true; before any placement it is
    /// the origin with no rotation.
    /// </summary>
    private Vector3 lastPos = Vector3.zero;
    private Quaternion lastRot = Quaternion.Euler(Vector3.zero);

    private void Start()
    {
        player = GameObject.Find("Player");
    }

    public void ShowQuery(string message, string bu01, string bu02, UnityAction call01, UnityAction call02, bool alignLast = false)
    {
        if (!alignLast)
        {
            var head = player.transform.Find("Head");
            var pos = player.transform.position;
            var forward = head.transform.forward;
            var rot = head.transform.rotation;

            // Keep only yaw so the popup stands upright and faces where the head turns, whatever
            // the head's pitch or roll.
            Vector3 vector = rot.eulerAngles;
            vector.x = 0;
            vector.z = 0;
            rot.eulerAngles = vector;

            var dis = 2.0f;
            // Example: a forward of (0, -0.707, 0.707) projects to (0, 0, 0.707), normalizes to
            // (0, 0, 1), and the target becomes pos + (0, 0, 2) with y lowered by 0.3. A forward
            // pointing straight up or down projects to a zero vector, so the popup lands at the
            // player position.
            var targetVect = ProjectVectorOnPlane(new Vector3(0, 1.0f, 0), forward);
            var targetPos = pos + targetVect * dis;
            targetPos.y -= 0.3f;

            lastPos = targetPos;
            lastRot = rot;
        }
        
        var msg = Instantiate(queryPrefab, lastPos, lastRot) as GameObject;
        var msgText = msg.transform.Find("Canvas/Panel/Text").GetComponent<Text>();
        msgText.text = message;
        msgText.GetComponent<AutoTypePro>().Play(msgText.text);
        
        var msgBtn01 = msg.transform.Find("Canvas/Panel/Button01").GetComponent<Button>();
        msgBtn01.transform.Find("Text").GetComponent<Text>().text = bu01;
        // Listeners run in the order added, so the caller's action fires before the popup is
        // destroyed.
        msgBtn01.onClick.AddListener(call01);
        msgBtn01.onClick.AddListener(() => { Destroy(msg); });

        var msgBtn02 = msg.transform.Find("Canvas/Panel/Button02").GetComponent<Button>();
        msgBtn02.transform.Find("Text").GetComponent<Text>().text = bu02;
        msgBtn02.onClick.AddListener(call02);
        // Either button destroys the whole query, so only one of the two actions can run.
        msgBtn02.onClick.AddListener(() => { Destroy(msg); });
    }

    /// <summary>
    /// Same placement and text setup as ShowQuery, but with one button.
    /// </summary>
    public void ShowMessageBox(string message, string bu, UnityAction call, bool alignLast = false)
    {
        if (!alignLast)
        {
            var head = player.transform.Find("Head");
            var pos = player.transform.position;
            var forward = head.transform.forward;
            var rot = head.transform.rotation;

            Vector3 vector = rot.eulerAngles;
            vector.x = 0;
            vector.z = 0;
            rot.eulerAngles = vector;

            var dis = 2.0f;
            var targetVect = ProjectVectorOnPlane(new Vector3(0, 1.0f, 0), forward);
            var targetPos = pos + targetVect * dis;
            targetPos.y -= 0.3f;

            lastPos = targetPos;
            lastRot = rot;
        }

        var msg = Instantiate(messageBoxPrefab, lastPos, lastRot) as GameObject;

        var msgText = msg.transform.Find("Canvas/Panel/Text").GetComponent<Text>();
        msgText.text = message;
        msgText.GetComponent<AutoTypePro>().Play(msgText.text);

        var msgBtn = msg.transform.Find("Canvas/Panel/Button").GetComponent<Button>();
        msgBtn.transform.Find("Text").GetComponent<Text>().text = bu;
        msgBtn.onClick.AddListener(call);
        msgBtn.onClick.AddListener(() => { Destroy(msg); });
    }

    /// <summary>
    /// 平面射影ベクトル（単位ベクトルに変換する）
    /// </summary>
    /// <param name="planeNormal">法線</param>
    /// <param name="v">射影ベクトル</param>
    private Vector3 ProjectVectorOnPlane(Vector3 planeNormal, Vector3 v)
    {
        // 法線は単位ベクトルでなければならない
        planeNormal.Normalize();

        //  vn = |v|*cosθ
        // ここでcosθ = (a・b)/(|a|*|b|) = (a・b)/(|a|*|b|)
        // planeNormal は単位ベクトルになるかつvをそのまま渡すので
        // 下記のような結果になります
        var t = -Vector3.Dot(planeNormal.normalized, v);

        // t is minus v's component along the unit normal, so adding normal * t removes that
        // component; the result is rescaled to length one.
        return (v + planeNormal * t).normalized;
    }

    /// <summary>
    /// Uses the same placement as the popups and records it, so a following alignLast popup appears
    /// at this spot.
    /// </summary>
    public void AlignToCamera(GameObject ui)
    {
        var head = player.transform.Find("Head");
        var pos = player.transform.position;
        var forward = head.transform.forward;
        var rot = head.transform.rotation;

        Vector3 vector = rot.eulerAngles;
        vector.x = 0;
        vector.z = 0;
        rot.eulerAngles = vector;

        var dis = 2.0f;
        var targetVect = ProjectVectorOnPlane(new Vector3(0, 1.0f, 0), forward);
        var targetPos = pos + targetVect * dis;
        targetPos.y -= 0.3f;

        lastPos = targetPos;
        lastRot = rot;

        ui.transform.position = targetPos;
        ui.transform.rotation = rot;
    }
}
