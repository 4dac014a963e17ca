/*
 * Draws a pipe as a chain of segment objects laid along a Bezier curve from m_startPoint to
 * m_endPoint, rebuilt every frame. Each Update first lets the end point drift back toward its rest
 * position, the local position of child "End" read in Awake. It then samples the curve at t = 0,
 * 0.03, and onward while below 1. Children of content are reused as segments, and new objects are
 * created only when there are too few; children beyond the samples used are deactivated.
 */
using UnityEngine;

public class DrawBezierPipeline : MonoBehaviour {

    public Transform m_startPoint;
    public Transform m_endPoint;
    public Transform content;

    public GameObject elementPrefab;
    public GameObject headPrefab;
    
    public enum BezierType {
        Two,
        Three
    }
    public BezierType type;

    Vector3 endPos;    
    float recoverSpeed;
    void Awake() {
        endPos = transform.Find("End").localPosition;
    }
    void Update() {
        AdjustParams();
        AdjustEndPoint();
        CreateBezier();
    }

    void AdjustParams() {
    }

    void AdjustEndPoint() {
        // The end point moves back at 50 units per second only while CheckRecover allows it.
        if (CheckRecover()) {
            float distance = 50 * Time.deltaTime;
            m_endPoint.localPosition =
                Vector3.MoveTowards(m_endPoint.localPosition, endPos, distance);
        }
    }

    /// <summary>
    /// Recovery stops once the ABI character reports this pipe's trigger complete. It is also held
    /// while the character holds a tiny object whose pick-up trigger ID matches this trigger.
    /// </summary>
    bool CheckRecover() {
        if (m_endPoint.localPosition != endPos) {
            int triggerID = m_endPoint.GetComponentInChildren<SceneTrigger>().triggerID;
            ABI_Character06 character = SceneController.Get().GetCharacterByID((int)SceneController.ActorType.ABI) as ABI_Character06;
            if (character.CheckPipelineComplete(triggerID)) {
                return false;
            }
            if (!character.holdTinyObject || character.pickUpItemTriggerID != triggerID) {
                return true;
            }
        }
        return false;
    }

    GameObject GetChild(float t, int i) {
        Vector3 pos = Vector3.zero;
        switch (type) {
            case BezierType.Two:
                pos = BezierUtil.BezierCurve(m_startPoint.position, GetFirstControlPoint(), m_endPoint.position, t);
                break;
            case BezierType.Three:
                pos = BezierUtil.BezierCurve(m_startPoint.position, GetFirstControlPoint(), GetSecondControlPoint(), m_endPoint.position, t);
                break;
        }
        // An existing child is reused and reset to zero rotation; CreateBezier sets its real
        // rotation afterwards.
        if (i < content.childCount) {
            GameObject child = content.GetChild(i).gameObject;
            child.SetActive(true);
            child.transform.position = pos;
            child.transform.rotation = Quaternion.Euler(0, 0, 0);
            return content.GetChild(i).gameObject;
        }
        GameObject prefab = elementPrefab;
        // New segments at the ends of the curve use headPrefab, and CreateBezier parents new
        // objects to content after this returns.
        if (t == 0) {
            prefab = headPrefab;
        } else if (t >= 1) {
            prefab = headPrefab;
        }
        GameObject go = GameObject.Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        return go;
    }
    

    void CreateBezier() {
        int index = 0;
        for (float t = 0; t < 1; t += 0.03f) {
            GameObject go = GetChild(t, index);            
            index++;
            go.transform.parent = content;

            float angle = 0;
            switch (type) {
                case BezierType.Two:
                    angle = BezierUtil.GetAngle(m_startPoint.position, GetFirstControlPoint(), m_endPoint.position, t, go.transform);
                    break;
                case BezierType.Three:
                    angle = BezierUtil.GetAngle(m_startPoint.position, GetFirstControlPoint(), GetSecondControlPoint(), m_endPoint.position, t, go.transform);
                    break;
            }            
            // The angle's sign is flipped when the start lies to the right of the end.
            Quaternion quaternion = Quaternion.Euler(0, 0, m_startPoint.position.x > m_endPoint.position.x ? -angle : angle);
            go.transform.rotation = quaternion;            
        }
 
        for (int i = index; i < content.childCount; i++) {
            content.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Control points sit a fifth of the way along x and halfway along y from each end, so start
    /// (0, 0) and end (10, 4) give (2, 2) and (8, 2).
    /// </summary>
    Vector3 GetFirstControlPoint() {        
        float x = m_startPoint.position.x + ((m_endPoint.position.x - m_startPoint.position.x) / 5);        
        float y = m_startPoint.position.y + ((m_endPoint.position.y - m_startPoint.position.y) / 2);
        return new Vector3(x, y, m_startPoint.position.z);
    }

    Vector3 GetSecondControlPoint() {        
        float x = m_endPoint.position.x + ((m_startPoint.position.x - m_endPoint.position.x) / 5);        
        float y = m_endPoint.position.y + ((m_startPoint.position.y - m_endPoint.position.y) / 2);
        return new Vector3(x, y, m_startPoint.position.z);
    }
}
