/*
 * Fades a renderer's _Light shader value between normalLight and highLigh, depending on whether
 * the scene's current character is inside this trigger. Enter and exit events keep a list of
 * characters inside, subject to the startUp and collider-name checks and the ABI and DD flags.
 * Update re-checks that list whenever the current character changes and moves the light toward the
 * target at one unit per second. SetActive(false) empties the list and resets the target.
 */
using System.Collections.Generic;
using UnityEngine;

public class HighLightTrigger : MonoBehaviour {
    public Renderer hightlightRenderer;
    public bool ABI_Interact;
    public bool DD_Interact;
	public bool startUp = false;
	public float normalLight = 0.6f;
	public float highLigh = 0.7f;

	Character m_CurCharacter;
	List<Character> m_CharacterList;
	float m_TargetLight;
	float m_CurLight;

	//关联对象当碰撞体不可用的时候 关闭
	public GameObject relateCollider;

	void Awake () {
		m_CurCharacter = null;
		m_CharacterList = new List<Character>();
		m_TargetLight = normalLight;
		m_CurLight = normalLight;
	}

	void OnTriggerEnter(Collider other)
	{
		if(startUp)
		{
			Character tempCha = other.GetComponentInParent<Character>();
			// Only a collider named exactly "Collider" under a Character counts; globalID 1 and 2
			// are admitted only when ABI_Interact and DD_Interact allow.
			if(tempCha != null && other.name == "Collider")
			{
				if(!ABI_Interact && tempCha.ani.globalID == 1)
					return;
				if(!DD_Interact && tempCha.ani.globalID == 2)
					return;
				
				if(!m_CharacterList.Contains(tempCha))
				{
					m_CharacterList.Add(tempCha);
				}
				if(SceneController.Get().curCharacter == tempCha)
				{
					m_TargetLight = highLigh;
				}
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(startUp)
		{
			Character tempCha = other.GetComponentInParent<Character>();
			if(tempCha != null && other.name == "Collider")
			{
				if(!ABI_Interact && tempCha.ani.globalID == 1)
					return;
				if(!DD_Interact && tempCha.ani.globalID == 2)
					return;
				
				if(m_CharacterList.Contains(tempCha))
				{
					m_CharacterList.Remove(tempCha);
				}
				if(SceneController.Get().curCharacter == tempCha)
				{
					m_TargetLight = normalLight;
				}
			}
		}
	}

	void Update()
	{
		//判断关联对象是否在激活状态 若以不处于激活状态 关闭这个碰撞体
		if (relateCollider != null)
		{
			// When relateCollider is inactive, the light is reset and this object deactivates
			// itself, so Update stops until it is activated again.
			if (!relateCollider.activeSelf)
			{
				hightlightRenderer.material.SetFloat("_Light", 0.6f);
				gameObject.SetActive(false);
				return;
			}
		}



		if (startUp)
		{
			if (SceneController.Get().curCharacter != m_CurCharacter)
			{
				m_CurCharacter = SceneController.Get().curCharacter;
				
				if (m_CharacterList.Contains(m_CurCharacter))
				{
					m_TargetLight = highLigh;
				}
				else
				{
					m_TargetLight = normalLight;
				}
			}
		}
		
		if(m_CurLight != m_TargetLight)
		{
			if(m_CurLight > m_TargetLight)
			{
				// Example: fading from 0.6 to 0.7 at 60 frames per second takes about six frames,
				// with the last step clamped.
				m_CurLight -= Time.deltaTime;
				if(m_CurLight < m_TargetLight)
				{
					m_CurLight = m_TargetLight;
				}
			}
			else if(m_CurLight < m_TargetLight)
			{
				m_CurLight += Time.deltaTime;
				if(m_CurLight > m_TargetLight)
				{
					m_CurLight = m_TargetLight;
				}
			}
			// Renderer.material gives this renderer its own material instance, so other renderers
			// sharing the material keep their value.
			hightlightRenderer.material.SetFloat("_Light", m_CurLight);
		}
	}

	public void SetActive(bool enable)
	{
		startUp = enable;
		if(!enable)
		{
			m_CharacterList.Clear();
			m_TargetLight = normalLight;
		}
	}
}
