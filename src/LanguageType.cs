/*
 * Tags a language button with the Language value that SelectLanguage stores.
 */
using UnityEngine;

public class LanguageType : MonoBehaviour
{
	public LanguageController.Language type;
}
