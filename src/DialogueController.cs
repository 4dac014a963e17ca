/*
 * Shows one speech bubble. SetContent fills the label, sizes the border to the text, lays out
 * border, tail and label for one of four corners, and sets how long the bubble lasts. Update then
 * animates a size change from a previous bubble, follows an actor's bone across two cameras, and
 * bobs the click indicator. Awake captures the prefab's border size and its tail and anchor
 * positions, which every layout is mirrored and scaled from. DialogueMgr sets genID,
 * fromDialogueID, changeTime, needClick and followObjectID before calling SetContent, which reads
 * them.
 */
using UnityEngine;
using System.Collections;
using Spine;

public class DialogueController : MonoBehaviour {
    /// <summary>
    /// A value of -1 turns off following in Update, and OnDisable resets it to -1 so a despawned
    /// pooled bubble stops following.
    /// </summary>
    public int followObjectID = -1;

    private TweenScale tweenScale;

    public int genID;
    
    public UISprite border;
    public UILabel contentLbl;    
    public Transform angle;
    public Transform anchor;
    public UISprite nextAngle;
    public AnimationCurve angelCurve;
    
    public int _contentID;
    
    public float waitTime;
    /// <summary>
    /// Content ID of the bubble this one resizes from. 0 means none, and then the scale tween plays
    /// instead.
    /// </summary>
    public int fromDialogueID;
    public float changeTime;

    public bool needClick;
    public Vector3 offset;
    public string boneName;

    public bool canClick;

    private Vector2 borderV;
    private Vector3 angleV;
    private Vector3 anchorV;

    private bool m_Change;
    private Vector2 m_BorderFrom;
    private Vector2 m_BorderTo;
    private Vector2 m_ChangeVectorPS;
    private Type m_Type;
    private Vector3 m_CurrentVelocity;
    private bool m_InitPos;
    private Vector3 targetWorldPosition;
    private float m_CurTime;
    private Vector3 m_OriginPosition;
    private float m_ChangeElapsed;

    public enum Type {
        LeftTop,
        RightTop,
        LeftBottom,
        RightBottom
    }
	
    void Awake() {
        angleV = angle.localPosition;
        anchorV = anchor.localPosition;
        borderV = border.localSize;
        tweenScale = GetComponent<TweenScale>();
    }
    void OnEnable() {
        // A new or reused bubble ignores clicks until SetAngle(true) is called.
        canClick = false;
    }

    void OnDisable() {
        followObjectID = -1;
    }

    public void SetContent(int contentID, Type type) {
        // Clearing these makes the first follow frame snap to the bone instead of sliding from the
        // pooled instance's last position.
        m_CurrentVelocity = Vector3.zero;
        m_InitPos = false;
        _contentID = contentID;
        string content = GameController.Get().GetContentByID(contentID);
        // Reading time is 0.08 s per character for the Chinese-script languages and 0.03 s
        // otherwise, plus 0.75 s. A 20-character line lasts 2.35 s or 1.35 s.
        switch (SceneController.Get().language) {
            case (int)SceneController.LanguageType.Chinese:
            case (int)SceneController.LanguageType.TaiWan:
            case (int)SceneController.LanguageType.Cantonese_China:
            case (int)SceneController.LanguageType.Cantonese_Hongkong:
                waitTime = content.Length * 0.08f + 0.75f;
                break;
            case (int)SceneController.LanguageType.English:
            case (int)SceneController.LanguageType.Korean:
            case (int)SceneController.LanguageType.Spain:
            case (int)SceneController.LanguageType.Spain1:
            case (int)SceneController.LanguageType.Singapore:
                waitTime = content.Length * 0.03f + 0.75f;
                break;
            default:
                waitTime = content.Length * 0.03f + 0.75f;
                break;

        }
        if (!string.IsNullOrEmpty(content)) {
            contentLbl.text = content;        
            Vector3 tSize = contentLbl.CalculateBounds().size;
            m_Type = type;
            // The border pads the measured text by 66 horizontally and 28 vertically, and this
            // size becomes the final size, m_BorderTo.
            border.width = (int)tSize.x + 66;
            border.height = (int)tSize.y + 28;        
            m_BorderTo = border.localSize;
            m_Change = false;
            // The old content is measured in the same label, then the new text is put back, so the
            // label shows the new line while the border starts at the old size. For example, old
            // width 300, new width 200 and changeTime 0.5 give 200 units per second, so the width
            // is 250 after 0.25 s.
            if (fromDialogueID != 0) {                
                string content1 = GameController.Get().GetContentByID(fromDialogueID);
                if (!string.IsNullOrEmpty(content1)) {
                    contentLbl.text = content1;
                    Vector3 tSize1 = contentLbl.CalculateBounds().size;
                    contentLbl.text = content;
                    border.width = (int)tSize1.x + 66;
                    border.height = (int)tSize1.y + 28;
                    m_BorderFrom = border.localSize;
                    m_ChangeVectorPS = (m_BorderFrom - m_BorderTo) / changeTime;    
                    m_ChangeElapsed = 0f;
                    m_Change = true;                    
                }
            }
            TypewriterEffect tw = contentLbl.GetComponent<TypewriterEffect>();
            tw.OnEnable();
            tw.Update();
            // LeftTop pivots the border at its bottom-right so it extends up and left from the
            // origin, and the other types mirror that. The tail and anchor take the prefab
            // positions with signs flipped on the mirrored axes. The label sits 33 right of the
            // border's left edge and 17 below its top.
            switch (type) {
                case Type.LeftTop:
                    anchor.localPosition = new Vector3(anchorV.x, anchorV.y, 0);
                    border.pivot = UIWidget.Pivot.BottomRight;
                    border.transform.localPosition = Vector3.zero;
                    angle.localScale = new Vector3(1, 1, 1);
                    angle.localPosition = new Vector3(angleV.x, angleV.y, 0);
                    contentLbl.transform.localPosition = new Vector3(-border.width + 33, border.height - 17, 0);
                    break;
                case Type.RightTop:
                    anchor.localPosition = new Vector3(-anchorV.x, anchorV.y, 0);
                    border.pivot = UIWidget.Pivot.BottomLeft;
                    border.transform.localPosition = Vector3.zero;
                    angle.localScale = new Vector3(-1, 1, 1);
                    angle.localPosition = new Vector3(-angleV.x, angleV.y, 0);
                    contentLbl.transform.localPosition = new Vector3(33, border.height - 17, 0);
                    break;
                case Type.LeftBottom:
                    anchor.localPosition = new Vector3(anchorV.x, -anchorV.y, 0);
                    border.pivot = UIWidget.Pivot.TopRight;
                    border.transform.localPosition = Vector3.zero;
                    angle.localScale = new Vector3(1, -1, 1);
                    angle.localPosition = new Vector3(angleV.x, -angleV.y, 0);
                    contentLbl.transform.localPosition = new Vector3(-border.width + 33, -17, 0);
                    break;
                case Type.RightBottom:
                    anchor.localPosition = new Vector3(-anchorV.x, -anchorV.y, 0);
                    border.pivot = UIWidget.Pivot.TopLeft;
                    border.transform.localPosition = Vector3.zero;
                    angle.localScale = new Vector3(-1, -1, 1);
                    angle.localPosition = new Vector3(-angleV.x, -angleV.y, 0);
                    contentLbl.transform.localPosition = new Vector3(33, -17, 0);
                    break;
            }
            // The tail moves in proportion to the border's current size against the prefab size;
            // during a resize that current size is still the old bubble's. The anchor shifts the
            // opposite way so their sum is kept: prefab width 200, border width 300 and tail x 40
            // give tail x 60 and an anchor shift of -20.
            Vector3 angleLocalPos = angle.localPosition;
            Vector3 anchorLocalPos = anchor.localPosition;
            float x = border.localSize.x * angleLocalPos.x / borderV.x;
            float y = border.localSize.y * angleLocalPos.y / borderV.y;
            angle.transform.localPosition = new Vector3(x, y, 0);
            anchor.transform.localPosition = new Vector3(angleLocalPos.x + anchorLocalPos.x - x, angleLocalPos.y + anchorLocalPos.y - y, 0);
        }
        // Only a fresh bubble scales in; a resizing one relies on the border animation in Update.
        if (fromDialogueID == 0) {
            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();
        }
    }

    void Update() {
        // Width and height shrink linearly from m_BorderFrom. The change ends once the width is
        // less than one unit above the target, and both sides then snap to m_BorderTo. The label
        // is moved every frame because its corner depends on the current size.
        if (m_Change) {
            m_ChangeElapsed += Time.deltaTime;
            border.width = (int)(m_BorderFrom.x - m_ChangeVectorPS.x * m_ChangeElapsed);
            border.height = (int)(m_BorderFrom.y - m_ChangeVectorPS.y * m_ChangeElapsed);
            if (border.width - m_BorderTo.x < 1f) {
                border.width = (int)m_BorderTo.x;
                border.height = (int)m_BorderTo.y;
                m_Change = false;
            }
            switch (m_Type) {
                case Type.LeftTop:
                    contentLbl.transform.localPosition = new Vector3(-border.width + 33, border.height - 17, 0);
                    break;
                case Type.RightTop:
                    contentLbl.transform.localPosition = new Vector3(33, border.height - 17, 0);
                    break;
                case Type.LeftBottom:
                    contentLbl.transform.localPosition = new Vector3(-border.width + 33, -17, 0);
                    break;
                case Type.RightBottom:
                    contentLbl.transform.localPosition = new Vector3(33, -17, 0);
                    break;
            }
        }
        // Bone choice matches DialogueMgr.AddDialogue: ABI uses "ABIbone", DD uses "DD" unless
        // boneName is set, and other actors use boneName if set. Without a bone, the skeleton's
        // own position is followed.
        if (followObjectID != -1) {
            SkeletonAnimation skeRence = SceneController.Get().GetSkeletonAnimationByID(followObjectID);
            Bone bone = null;
            if (followObjectID == (int)SceneController.ActorType.ABI) {
                bone = skeRence.Skeleton.FindBone("ABIbone");
            }
            else if (followObjectID == (int)SceneController.ActorType.DD && string.IsNullOrEmpty(boneName)) {
                bone = skeRence.Skeleton.FindBone("DD");
            }
            else if (!string.IsNullOrEmpty(boneName)) {
                bone = skeRence.Skeleton.FindBone(boneName);
            }

            if (bone != null) {
                Vector3 ret = skeRence.transform.TransformPoint(new Vector3(bone.worldX, bone.worldY, 0));
                // The first frame after SetContent snaps to the target; later frames ease toward
                // it with SmoothDamp at 0.1 s smoothing time.
                if (!m_InitPos) {
                    m_InitPos = true;
                    targetWorldPosition = ret;
                }
                else {
                    targetWorldPosition = Vector3.SmoothDamp(targetWorldPosition, ret, ref m_CurrentVelocity, 0.1f);
                }
            }
            else {
                if (!m_InitPos) {
                    m_InitPos = true;
                    targetWorldPosition = skeRence.transform.position;
                }
                else {
                    targetWorldPosition = Vector3.SmoothDamp(targetWorldPosition, skeRence.transform.position, ref m_CurrentVelocity, 0.1f);
                }
            }

            // The point is projected by the main camera and unprojected by the camera drawing this
            // UI layer. DialogueMgr's offset is then added in local space, and local z is forced
            // to 0.
            Vector3 screenPos =  Camera.main.WorldToScreenPoint(targetWorldPosition);
            Vector3 viewPos = NGUITools.FindCameraForLayer(gameObject.layer).ScreenToWorldPoint(screenPos);
            viewPos.z = 0;
            transform.position = viewPos;
            transform.localPosition += offset;
            transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y, 0);
        }
        // The indicator bobs around the position SetAngle stored, and time wraps to 0 after the
        // curve's last key.
        if (nextAngle.gameObject.activeSelf) {
            nextAngle.transform.localPosition = new Vector3(m_OriginPosition.x, m_OriginPosition.y + angelCurve.Evaluate(m_CurTime), m_OriginPosition.z);
            m_CurTime += Time.deltaTime;
            if (m_CurTime > angelCurve[angelCurve.length - 1].time)
                m_CurTime = 0;
        }
    }

    public void Complete() {
        if (!needClick) {
            // The coroutine is started by name on this component, so DialogueMgr calling
            // StopAllCoroutines on this controller cancels a pending close.
            StartCoroutine("DestroyDialogue");
        }
    }

    IEnumerator DestroyDialogue() {
        yield return new WaitForSeconds(waitTime);
        DialogueMgr.Get().SetDialogueComleteByGenID(genID, true, transform);
    }

    public void SetAngle(bool enable) {
        if (enable) {
            // The label's settings are loaded into the shared NGUIText state before asking it for
            // the exact character vertices of the processed text.
            contentLbl.UpdateNGUIText();            
            BetterList<Vector3> verts = new BetterList<Vector3>();
            BetterList<int> indices = new BetterList<int>();
            NGUIText.Update(false);
            NGUIText.PrintExactCharacterPositions(contentLbl.processedText, verts, indices);
            Vector3[] arr = verts.ToArray();
            nextAngle.transform.localPosition = Vector3.zero;
            
            // The indicator goes 20 units right of the midpoint of the last two vertices, at the
            // end of the text. With no vertices it stays at the label origin.
            if (arr.Length > 0) {                
                nextAngle.transform.localPosition = ((arr[arr.Length - 1] + arr[arr.Length - 2]) / 2) +
                    new Vector3(20, 0, 0);                
            }
            nextAngle.gameObject.SetActive(true);   
            m_CurTime = 0;
            m_OriginPosition = nextAngle.transform.localPosition;
        }
        else {
            nextAngle.gameObject.SetActive(false);
        }
        
        canClick = enable;
    }
}
