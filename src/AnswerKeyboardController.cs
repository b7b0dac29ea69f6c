/*
 * Runs a letter-tile answer keyboard for one question. Setup lays out answer slots from the
 * correct answer, one row per line, and a shuffled set of tiles holding its letters plus random
 * decoys. A tapped tile reaches FillNextAnswerButton, which fills the first empty slot. Once all
 * fillable slots hold letters, the entry is compared with the answer and the result goes to the
 * GuessController given by SetGuessController. The fillable slot list follows the answer with
 * spaces and line breaks removed, and the hint helpers index into it. Hints spend GameDataManager
 * credits to remove decoys or place correct letters.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class AnswerKeyboardController : MonoBehaviour {
	public SimpleObjectPool answerButtonObjectPool;
	public SimpleObjectPool availableButtonObjectPool;
	public Transform answerButtonParent;
	public Transform availableButtonParent;
	public GameObject GiveUpPopup;
	public GameObject HintPopup;
	public Text HintPopupCreditsText;
	/// <summary>
	/// Every slot created for the answer, including the transparent ones for spaces; this list is
	/// what sends them all back to the pool.
	/// </summary>
	private List<GameObject> allAnswerButtonGameObjects = new List<GameObject>();
	/// <summary>
	/// Only the fillable slots, in reading order, so index i matches the i-th letter of the answer
	/// with spaces and line breaks removed.
	/// </summary>
	private List<GameObject> answerButtonGameObjects = new List<GameObject>();
	/// <summary>
	/// Letter tiles currently on the keyboard, whether tappable or hidden because they sit in a
	/// slot.
	/// </summary>
	private List<GameObject> availableButtonGameObjects = new List<GameObject>();
	private GuessController guessController;
	private Question question;

	private void Start() {
	}

	private void Update () {
	}

	/// <summary>
	/// Must run before any tile is tapped; both builders first return the previous question's
	/// buttons to their pools.
	/// </summary>
	public void Setup(Question question) {
		this.question = question;
		SetupAnswerButtons(question);
		SetupAvailableButtons(question);
	}

	private void SetupAnswerButtons(Question question) {
		ClearAnswerButtons();

		string answerString = (string)question.answer.properties["correctAnswer"];
		answerString = answerString.ToUpper();

		// Each line of the answer becomes one row of slots; the line-break characters themselves
		// get no slot.
		string[] lines = answerString.Split('\n');
		
		float buttonSize = 60;
		int buttonFontSize = 40;
		
		// Picks the smallest size any line needs: a line over 12 characters forces 40/30, and one
		// of 10 to 12 gives 50/36. The buttonSize > 50 check keeps a later medium line from
		// undoing a size already shrunk to 40.
		foreach(string lineString in lines) {
			if (lineString.Length > 12) {
				buttonSize = 40;
				buttonFontSize = 30;
			} else if (lineString.Length > 9 && buttonSize > 50) {
				buttonSize = 50;
				buttonFontSize = 36;
			}
		}
		
		// Adds 10 units of spacing between slot centres beyond the slot width, e.g. 60 gives 70.
		float distance = buttonSize + 10;

		RectTransform backgroundRect = answerButtonParent.gameObject.GetComponent<RectTransform>();
		// Height is rebuilt from zero and grows by 70 per row, whatever slot size was chosen.
		backgroundRect.sizeDelta = new Vector2(0, 0);

		for (int j = 0; j < lines.Length; j++) {
			backgroundRect.sizeDelta = new Vector2(0, backgroundRect.sizeDelta.y + 70);
			for (int i = 0; i < lines[j].Length; i++) {
				GameObject answerButtonGameObject = answerButtonObjectPool.GetObject();
				answerButtonGameObject.transform.SetParent(answerButtonParent, false);
				allAnswerButtonGameObjects.Add(answerButtonGameObject);

				KeyboardAnswerButton answerButton = answerButtonGameObject.GetComponent<KeyboardAnswerButton>();

				answerButton.SetFillable(true);

				Vector3 position = answerButton.GetComponent<RectTransform>().localPosition;
				// Centres the row on x = 0: for 3 letters at distance 70 the offset is 105 - 35 =
				// 70, giving x = -70, 0, 70.
				position.x = (i * distance) - ((lines[j].Length * distance) / 2 - (distance / 2));
				// Rows go downward, with the first one a full distance below the top.
				position.y = -distance - distance * j;

				RectTransform rectTransform = answerButton.GetComponent<RectTransform>();
				rectTransform.anchoredPosition = position;
				rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, buttonSize);
				rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, buttonSize);

				answerButton.SetFontSize(buttonFontSize);

				// The reset comes before the space check so that the transparent state set for a
				// space is the last animation requested.
				answerButton.ResetButton();

				// Spaces keep a slot for spacing but never join the fillable list, so filling,
				// checking and hints all skip them.
				if (lines[j][i].Equals(' ')) {
					answerButton.SetFillable(false);
				} else {
					answerButtonGameObjects.Add(answerButtonGameObject);
				}
			}
		}
	}

	private void ClearAnswerButtons() {
		// Each slot is reset before going back to the pool so a reused slot starts empty and
		// interactable.
		while (allAnswerButtonGameObjects.Count > 0) {
			allAnswerButtonGameObjects[0].GetComponent<KeyboardAnswerButton>().ResetButton();
			answerButtonObjectPool.ReturnObject(allAnswerButtonGameObjects[0]);
			allAnswerButtonGameObjects.RemoveAt(0);
		}
		answerButtonGameObjects.Clear();
	}

	private void SetupAvailableButtons(Question question) {
		ClearAvailableButtons();

		string answerString = (string)question.answer.properties["correctAnswer"];
		answerString = answerString.ToUpper();

		// GetShuffledString drops spaces and line breaks, so tiles hold only the answer's letters
		// and the decoys.
		string keyboardString = GetShuffledString(answerString);

		System.Random rng = new System.Random();

		for (int i = 0; i < keyboardString.Length; i++) {
			GameObject availableButtonGameObject = availableButtonObjectPool.GetObject();
			availableButtonGameObject.transform.SetParent(availableButtonParent, false);
			availableButtonGameObjects.Add(availableButtonGameObject);

			KeyboardAvailableButton availableButton = availableButtonGameObject.GetComponent<KeyboardAvailableButton>();
			availableButton.Setup(keyboardString[i].ToString());
			availableButton.SetAnswerKeyboard(this);
			// Staggers the tiles' appearance: each waits a random 0 to 0.059 seconds times its
			// index, e.g. index 5 with a draw of 40 waits 0.2 s.
			availableButton.ResetButton(rng.Next(60)/1000f * i);
		}
	}
	
	private void ClearAvailableButtons() {
		while (availableButtonGameObjects.Count > 0) {
			availableButtonObjectPool.ReturnObject(availableButtonGameObjects[0]);
			availableButtonGameObjects.RemoveAt(0);
		}
	}

	private string GetShuffledString(string input) {
		List<char> charList = new List<char>();
		foreach (char c in input.ToCharArray()) {
			if (c != ' ' && c != '\n') {
				charList.Add(c);
			}
		}
		System.Random rng = new System.Random();

		int buttonNumber = 14;

		// The tile count starts at 14 and grows in steps of 7 until it exceeds the letter count,
		// so at least one decoy is added: 10 letters give 14 tiles (4 decoys), 14 give 21 (7), and
		// 20 give 21 (1).
		for (; charList.Count >= buttonNumber; buttonNumber += 7);
		int remaining = buttonNumber - charList.Count;

		// Decoys are drawn from the 26 uppercase letters, so a decoy can repeat a letter of the
		// answer.
		string alphabeth = "QWERTYUIOPASDFGHJKLZXCVBNM";

		for (int i = 0; i < remaining; i++) {
			charList.Add(alphabeth[rng.Next(alphabeth.Length)]);
		}

		string resultString = string.Empty;

		// Each pass pulls a random remaining character, which yields a random ordering of letters
		// and decoys.
		while (charList.Count > 0) {
			int index = rng.Next(charList.Count);
			resultString += charList[index];
			charList.RemoveAt(index);
		}

		return resultString;
	}

	/// <summary>
	/// Fills the first empty slot in reading order with the tapped tile's letter. It returns after
	/// that one fill unless the answer is now complete; in that case the answer is checked and the
	/// loop then finds no more empty slots.
	/// </summary>
	public void FillNextAnswerButton(KeyboardAvailableButton button) {
		for (int i = 0; i < answerButtonGameObjects.Count; i++) {
			KeyboardAnswerButton answerButton = answerButtonGameObjects[i].GetComponent<KeyboardAnswerButton>();
			if (answerButton.IsFillable() && string.IsNullOrEmpty(answerButton.buttonText.text)) {
				answerButton.SetAvailableButton(button);
				if (IsAnswerComplete()) {
					CheckAnswer();
				} else {
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// True when every fillable slot holds a letter; an answer with no letters counts as complete.
	/// </summary>
	private bool IsAnswerComplete() {
		foreach (GameObject answerButtonGameObject in answerButtonGameObjects) {
			KeyboardAnswerButton answerButton = answerButtonGameObject.GetComponent<KeyboardAnswerButton>();
			if (string.IsNullOrEmpty(answerButton.buttonText.text)) {
				return false;
			}
		}
		return true;
	}

	private void CheckAnswer() {
		string enteredAnswer = string.Empty;
		// Joins slot letters in reading order, e.g. slots N,E,W,Y,O,R,K for the answer New York
		// give NEWYORK, which matches the stripped uppercase answer.
		for (int i = 0; i < answerButtonGameObjects.Count; i++) {
			KeyboardAnswerButton answerButton = answerButtonGameObjects[i].GetComponent<KeyboardAnswerButton>();
			enteredAnswer += answerButton.buttonText.text;
		}

		string answerString = (string)question.answer.properties["correctAnswer"];

		answerString = answerString.ToUpper();
		answerString = answerString.Replace(" ", string.Empty);
		answerString = answerString.Replace("\n", string.Empty);

		if (enteredAnswer.Equals(answerString)) {
			guessController.Correct();
		} else {
			guessController.Wrong();
		}
	}
	
	/// <summary>
	/// Marks the slots correct one at a time 0.05 s apart, so 7 slots take 0.35 s. As an iterator
	/// it only runs when something drives it, for example StartCoroutine.
	/// </summary>
	public IEnumerator Correct() {
		for (int i = 0; i < answerButtonGameObjects.Count; i++) {
			KeyboardAnswerButton answerButton = answerButtonGameObjects[i].GetComponent<KeyboardAnswerButton>();
			answerButton.MarkAsCorrect();
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	public void Wrong() {
		for (int i = 0; i < answerButtonGameObjects.Count; i++) {
			KeyboardAnswerButton answerButton = answerButtonGameObjects[i].GetComponent<KeyboardAnswerButton>();
			answerButton.MarkAsWrong();
		}
	}

	/// <summary>
	/// Returns every tile to the keyboard at once and empties every fillable slot, including ones a
	/// fill-in hint locked, since ResetButton makes slots interactable again. Space slots are
	/// untouched.
	/// </summary>
	public void ResetKeyboard() {
		for (int i = 0; i < availableButtonGameObjects.Count; i++) {
			KeyboardAvailableButton availableButton = availableButtonGameObjects[i].GetComponent<KeyboardAvailableButton>();
			availableButton.ResetButton(0);
		}
		for (int i = 0; i < answerButtonGameObjects.Count; i++) {
			KeyboardAnswerButton answerButton = answerButtonGameObjects[i].GetComponent<KeyboardAnswerButton>();
			answerButton.ResetButton();
		}
	}

	public void OnClickGiveUp() {
		FindObjectOfType<SoundManager>().PlayMenuClickSound();
		// Opening one popup hides the other, so only one shows at a time.
		GiveUpPopup.GetComponent<Animator>().Play("enlarge");
		HintPopup.GetComponent<Animator>().Play("not-visible");
	}

	public void OnClickGiveUpConfirm() {
		// Giving up is reported to the guess controller as a wrong answer.
		guessController.Wrong();
		GiveUpPopup.GetComponent<Animator>().Play("shrink");
	}

	public void OnClickGiveUpCancel() {
		FindObjectOfType<SoundManager>().PlayMenuClickSound();
		GiveUpPopup.GetComponent<Animator>().Play("shrink");
	}

	public void OnClickHint() {
		FindObjectOfType<SoundManager>().PlayMenuClickSound();
		GameDataManager gameDataManager = FindObjectOfType<GameDataManager>();
		HintPopupCreditsText.text = "Your credits: " + gameDataManager.credits;
		HintPopup.GetComponent<Animator>().Play("enlarge");
		GiveUpPopup.GetComponent<Animator>().Play("not-visible");
	}

	public void OnClickHintRemoveUseless() {
		FindObjectOfType<SoundManager>().PlayMenuClickSound();
		GameDataManager gameDataManager = FindObjectOfType<GameDataManager>();
		// Costs 10 credits, taken and saved only when there is at least one decoy to remove;
		// otherwise nothing is charged and the popup stays open.
		if (gameDataManager.credits >= 10) {
			List<Pair<GameObject, string>> buttonsToRemove = GetButtonsToRemove();
			if (buttonsToRemove.Count > 0) {
				gameDataManager.credits -= 10;
				gameDataManager.SaveUserData();
				RemoveSomeUselessLetters(buttonsToRemove);
				HintPopup.GetComponent<Animator>().Play("shrink");
			}
		}
	}

	public void OnClickHintFillIn() {
		FindObjectOfType<SoundManager>().PlayMenuClickSound();
		GameDataManager gameDataManager = FindObjectOfType<GameDataManager>();
		// Costs 15 credits, charged whenever enough credits are available, before the letters are
		// placed.
		if (gameDataManager.credits >= 15) {
			gameDataManager.credits -= 15;
			gameDataManager.SaveUserData();
			FillInSomeLetters();
			HintPopup.GetComponent<Animator>().Play("shrink");
		}
	}

	public void OnClickHintCancel() {
		FindObjectOfType<SoundManager>().PlayMenuClickSound();
		HintPopup.GetComponent<Animator>().Play("shrink");
	}

	public void OnClickHintGetMoreCredits() {
		HintPopup.GetComponent<Animator>().Play("shrink");
	}

	/// <summary>
	/// Matches the remaining answer letters, one occurrence at a time, against the filled slots and
	/// then the tiles that can still be tapped. Any letter that is used up is a decoy and becomes a
	/// candidate for removal.
	/// </summary>
	private List<Pair<GameObject, string>> GetButtonsToRemove() {
		string answerString = (string)question.answer.properties["correctAnswer"];
		answerString = answerString.ToUpper();
		answerString = answerString.Replace(" ", string.Empty);
		answerString = answerString.Replace("\n", string.Empty);

		string unmatchedLetters = answerString;
		List<Pair<GameObject, string>> buttonsToRemove = new List<Pair<GameObject, string>>();
		// Filled slots are matched before tiles, by letter alone and not position. Example for
		// BOOK with slots O and X and tiles O, K, B, Z: slot O leaves BOK, and slot X is a decoy
		// slot. Tile O then leaves BK, K leaves B, B leaves nothing, and Z is a decoy tile.
		foreach (GameObject answerButtonGameObject in answerButtonGameObjects) {
			KeyboardAnswerButton answerButton = answerButtonGameObject.GetComponent<KeyboardAnswerButton>();
			
			if (!IsAnswerButtonEmpty(answerButton)) {
				if (unmatchedLetters.Contains(answerButton.buttonText.text)) {
					Regex rgx = new Regex(Regex.Escape (answerButton.buttonText.text));
					// A replace count of 1 removes only the first occurrence, so repeated letters
					// are used up one by one.
					unmatchedLetters = rgx.Replace(unmatchedLetters, string.Empty, 1);
				} else {
					buttonsToRemove.Add(new Pair<GameObject, string>(answerButtonGameObject, "answer"));
				}
			}
		}

		foreach (GameObject availableButtonGameObject in availableButtonGameObjects) {
			// Hidden tiles are skipped; a tile placed in a slot is counted through that slot
			// instead.
			if (availableButtonGameObject.GetComponent<Button>().interactable) {
				KeyboardAvailableButton availableButton = availableButtonGameObject.GetComponent<KeyboardAvailableButton>();
				if (unmatchedLetters.Contains(availableButton.buttonText.text)) {
					Regex rgx = new Regex(Regex.Escape (availableButton.buttonText.text));
					unmatchedLetters = rgx.Replace(unmatchedLetters, string.Empty, 1);
				} else {
					buttonsToRemove.Add(new Pair<GameObject, string>(availableButtonGameObject, "available"));
				}
			}
		}

		return buttonsToRemove;
	}

	private void RemoveSomeUselessLetters(List<Pair<GameObject, string>> buttonsToRemove) {
		if (buttonsToRemove.Count > 0) {
			List<GameObject> buttonsToRemoveSelection = new List<GameObject>();

			System.Random rng = new System.Random();

			// Removes up to 3 randomly chosen decoys. Each chosen entry leaves the candidate list,
			// so 5 candidates give 3 removals and 2 give 2.
			while (buttonsToRemoveSelection.Count < 3 && buttonsToRemove.Count >0) {
				int index = rng.Next(buttonsToRemove.Count);
				Pair<GameObject, string> pair = buttonsToRemove[index];
				GameObject gameObject = pair.First;
				string type = pair.Second;
				
				if (!buttonsToRemoveSelection.Contains(gameObject)) {
					if (type.Equals("answer")) {
						// Clears the slot but leaves its tile hidden, so the decoy letter leaves
						// play entirely.
						gameObject.GetComponent<KeyboardAnswerButton>().DetachAvailableButton();
					} else if (type.Equals("available")) {
						gameObject.GetComponent<KeyboardAvailableButton>().HideButton();
					}
					buttonsToRemoveSelection.Add(gameObject);
					buttonsToRemove.RemoveAt(index);
				}
			}
		}
	}

	private void FillInSomeLetters() {
		string answerString = (string)question.answer.properties["correctAnswer"];
		answerString = answerString.ToUpper();
		answerString = answerString.Replace(" ", string.Empty);
		answerString = answerString.Replace("\n", string.Empty);

		// About a quarter of the letters, rounded to nearest with ties to even by Convert.ToInt32:
		// 10 letters give 2, 6 give 2, 14 give 4, and 2 give 0, which is raised to 1.
		int numberOfLetters = System.Convert.ToInt32(answerString.Length/4f);
		if (numberOfLetters < 1) {
			numberOfLetters = 1;
		}

		List<KeyboardAnswerButton> emptyAnswerButtons = new List<KeyboardAnswerButton>();
		List<KeyboardAnswerButton> wrongAnswerButtons = new List<KeyboardAnswerButton>();

		foreach (GameObject answerButtonGameObject in answerButtonGameObjects) {
			KeyboardAnswerButton answerButton = answerButtonGameObject.GetComponent<KeyboardAnswerButton>();
			// Empty is tested first because IsAnswerButtonWrong would also count an empty slot as
			// wrong.
			if (IsAnswerButtonEmpty(answerButton)) {
				emptyAnswerButtons.Add(answerButton);
			} else if (IsAnswerButtonWrong(answerButton, answerString)) {
				wrongAnswerButtons.Add(answerButton);
			}
		}

		// Caps the count at the number of slots not already correct, so the loop below can always
		// find enough candidates.
		if (emptyAnswerButtons.Count + wrongAnswerButtons.Count <= numberOfLetters) {
			numberOfLetters = emptyAnswerButtons.Count + wrongAnswerButtons.Count;
		}

		List<KeyboardAnswerButton> answerButtonsToFill = new List<KeyboardAnswerButton>();
		System.Random rng = new System.Random();
		
		// Wrong slots are fixed before empty ones; each pass removes the drawn candidate, so the
		// loop ends.
		while(answerButtonsToFill.Count < numberOfLetters) {
			if (wrongAnswerButtons.Count > 0) {
				int index = rng.Next(wrongAnswerButtons.Count);
				if (!answerButtonsToFill.Contains(wrongAnswerButtons[index])) {
					answerButtonsToFill.Add(wrongAnswerButtons[index]);
				}
				wrongAnswerButtons.Remove(wrongAnswerButtons[index]);
			} else {
				int index = rng.Next(emptyAnswerButtons.Count);
				if (!answerButtonsToFill.Contains(emptyAnswerButtons[index])) {
					answerButtonsToFill.Add(emptyAnswerButtons[index]);
				}
				emptyAnswerButtons.Remove(emptyAnswerButtons[index]);
			}
		}

		foreach (KeyboardAnswerButton answerButton in answerButtonsToFill) {
			// The slot's position in the fillable list gives its letter in the stripped answer.
			int answerButtonIndex = answerButtonGameObjects.IndexOf(answerButton.gameObject);
			char answerLetter = answerString[answerButtonIndex];

			KeyboardAvailableButton availableButton = GetAvailableButtonForChar(answerLetter);
			if (availableButton != null) {
				// A wrongly placed tile is sent back to the keyboard before the correct one takes
				// its slot.
				if (answerButton.GetAvailableButton() != null) {
					answerButton.GetAvailableButton().ResetButton(0);
				}
				// Locks the slot as correct, then hides the tile used for it.
				answerButton.SetCorrectAvailableButton(availableButton);
				availableButton.HideButton();
			} else {
				// When no free tile has the needed letter, it is taken from a slot where that
				// letter sits in the wrong place. That slot is emptied and its tile moves here, and
				// the tile wrongly placed in this slot goes back to the pool.
				KeyboardAnswerButton wrongAnswerButton = GetWrongAnswerButtonForChar(answerLetter, answerString);
				if (wrongAnswerButton != null) {
					KeyboardAvailableButton oldAvailableButton = wrongAnswerButton.GetAvailableButton();
					wrongAnswerButton.ResetButton();
					if (answerButton.GetAvailableButton() != null) {
						answerButton.GetAvailableButton().ResetButton(0);
					}
					answerButton.SetCorrectAvailableButton(oldAvailableButton);
				}
			}
		}

		// A fill-in can complete the answer, so it is checked here as if the last tile had been
		// tapped.
		if (IsAnswerComplete()) {
			CheckAnswer();
		}
	}

	/// <summary>
	/// Returns the first tappable tile showing the letter, or null when every copy is hidden.
	/// </summary>
	private KeyboardAvailableButton GetAvailableButtonForChar(char character) {
		foreach (GameObject availableButtonGameObject in availableButtonGameObjects) {
			KeyboardAvailableButton availableButton = availableButtonGameObject.GetComponent<KeyboardAvailableButton>();
			if (availableButtonGameObject.GetComponent<Button>().interactable &&
				availableButton.buttonText.text.IndexOf(character) != -1) {
				return availableButton;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first slot holding this letter where the answer has a different one. Empty slots
	/// never match, since their text is empty.
	/// </summary>
	private KeyboardAnswerButton GetWrongAnswerButtonForChar(char answerLetter, string answerString) {
		foreach (GameObject answerButtonGameObject in answerButtonGameObjects) {
			KeyboardAnswerButton answerButton = answerButtonGameObject.GetComponent<KeyboardAnswerButton>();
			if (answerButton.buttonText.text.Equals(answerLetter.ToString()) && IsAnswerButtonWrong(answerButton, answerString)) {
				return answerButton;
			}
		}
		return null;
	}

	private bool IsAnswerButtonEmpty(KeyboardAnswerButton button) {
		string letter = button.buttonText.text;
		return string.IsNullOrEmpty(letter);
	}

	/// <summary>
	/// Expects the stripped answer so indexes line up; an empty slot counts as wrong.
	/// </summary>
	private bool IsAnswerButtonWrong(KeyboardAnswerButton button, string answerString) {
		int index = answerButtonGameObjects.IndexOf(button.gameObject);
		string letter = button.buttonText.text;
		char character = answerString[index];
		return !letter.Equals(character.ToString());
	}

	/// <summary>
	/// Must be set before any answer is completed or given up, since both report through this
	/// controller.
	/// </summary>
	public void SetGuessController(GuessController gc) {
		guessController = gc;
	}
}
