/*
 * Handles the character customisation buttons by forwarding to GameRunner.generator. The gender
 * buttons prepare a random "Male" or "Female" config and set both GameRunner flags so a new
 * character is requested. The part buttons step hair, head, body or shoes forward or back and
 * clear only usingLatestConfig.
 */
using UnityEngine;
using System.Xml.Serialization;
[AddComponentMenu("Fenvilor游戏角色功能")]

public class CharacterControl : MonoBehaviour
{
	private const float fadeLength = 0.6f;
	private const int typeWidth = 80;
	private const int buttonWidth = 20;
	public CharacterGenerator generator;
	private GameObject character;
	private bool usingLatestConfig = false;
	private string nonLoopingAnimationToPlay;
	private GameObject loadingScreen;
	private GameObject guidePanel;

	private bool newCharacterRequested = true;

	private void Awake()
	{

	}

	void Start()
	{


	}

	private void Update()
	{

	}

	public void OnMaleButton()
	{
		GameRunner.generator.PrepareRandomConfig("Male");
		GameRunner.usingLatestConfig = false;
		GameRunner.newCharacterRequested = true;
	}
	public void OnFemaleButton()
	{
		GameRunner.generator.PrepareRandomConfig("Female");
		GameRunner.usingLatestConfig = false;
		GameRunner.newCharacterRequested = true;
	}

	public void OnHairNextBtn()
	{
		ChangeElement("hair", true, null);
	}

	public void OnHairPreviousBtn()
	{
		ChangeElement("hair", false, null);
	}

	public void OnFaceNextBtn()
	{
		ChangeElement("head", true, null);
	}

	public void OnFacePreviousBtn()
	{
		ChangeElement("head", false, null);
	}

	public void OnSuitNextBtn()
	{
		// The "body" argument is passed through but is not read by ChangeElement.
		ChangeElement("body", true, "body");
	}
	public void OnShoesNextBtn()
	{
		ChangeElement ("shoes", true, null);
	}

	public void OnSuitPreviousBtn()
	{
		ChangeElement("body", false, "body");
	}

	public void OnOKBtn()
	{
		
	}


	/// <summary>
	/// Unlike the part buttons, this also sets newCharacterRequested.
	/// </summary>
	private void ChangeCharacter(bool next)
	{
		GameRunner.generator.ChangeCharacter(next);
		GameRunner.usingLatestConfig = false;
		GameRunner.newCharacterRequested = true;
	}

	private void ChangeElement(string catagory, bool next, string anim)
	{
		GDebug.Log("change element!");
		GameRunner.generator.ChangeElement(catagory, next);
		GameRunner.usingLatestConfig = false;
	}
}
