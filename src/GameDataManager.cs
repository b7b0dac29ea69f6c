/*
 * Loads the quiz content and the player's saved progress once, when the component wakes, and keeps
 * both alive across scene loads. Categories come from a JSON tree, and questions come from five
 * JSON files in different formats. Each question is flattened into one shared Question shape, with
 * string-keyed property dictionaries holding the format-specific fields. Progress and settings are
 * read from and written to a binary file under the persistent data path, and the binder below
 * limits which types that file may contain. A small key/value store also carries values between
 * screens.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/// <summary>
/// Snapshot of the player's data as written by SaveUserData. The fields are nullable so that
/// LoadUserData can skip a null value and keep the default it set before reading the file.
/// </summary>
[System.Serializable]
public class UserData {
    public Dictionary<string, int> categoryPoints;
    public Dictionary<string, List<string>> categoryQuestionsAsked;
    public int? credits;
    public bool? showAds;
    public int? showRatePopupCounter;
}

//Only lets the types that make up the saved user data be read back from the save file
sealed class UserDataBinder : SerializationBinder {

    /// <summary>
    /// Called by the formatter for each type named in the stream. The type is resolved from
    /// "typeName, assemblyName", and an unresolved or disallowed type throws, which makes
    /// Deserialize in LoadUserData fail.
    /// </summary>
    public override System.Type BindToType(string assemblyName, string typeName) {
        System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
        if (type == null || !IsAllowed(type)) {
            throw new SerializationException("Unexpected type in user data: " + typeName);
        }
        return type;
    }

    /// <summary>
    /// Accepts arrays whose element type is allowed, primitives, string, UserData and the default
    /// string comparer type. It also accepts Dictionary, List, Nullable and KeyValuePair, but only
    /// when every generic argument is itself allowed. A Dictionary serializes its comparer and its
    /// entries as a KeyValuePair array, which is why those types are on the list. For example,
    /// Dictionary&lt;string, List&lt;string&gt;&gt; passes: the definition is Dictionary, string is
    /// allowed, and List&lt;string&gt; recurses down to string.
    /// </summary>
    private static bool IsAllowed(System.Type type) {
        if (type.IsArray) {
            return IsAllowed(type.GetElementType());
        }
        if (type.IsPrimitive || type == typeof(string) || type == typeof(UserData) || type == EqualityComparer<string>.Default.GetType()) {
            return true;
        }
        if (!type.IsGenericType) {
            return false;
        }
        System.Type definition = type.GetGenericTypeDefinition();
        if (definition != typeof(Dictionary<,>) && definition != typeof(List<>) && definition != typeof(System.Nullable<>) && definition != typeof(KeyValuePair<,>)) {
            return false;
        }
        foreach (System.Type argument in type.GetGenericArguments()) {
            if (!IsAllowed(argument)) {
                return false;
            }
        }
        return true;
    }
}

/// <summary>
/// Marked DontDestroyOnLoad in Awake, and other scripts reach it through FindObjectOfType, so one
/// instance serves every scene.
/// </summary>
public class GameDataManager : MonoBehaviour {

    /// <summary>
    /// Category tree filled by LoadCategories, where any Category may hold child categories; the
    /// lookup methods below walk this tree.
    /// </summary>
    public Category[] categories;
    /// <summary>
    /// Holds the questions of all five formats in one list, rebuilt on each LoadQuestions call.
    /// </summary>
    public List<Question> questions;

    //Each category and points they have
    public Dictionary<string, int> categoryPoints;

    //Each category and questions they have done already in the format of a list of uuids 
    public Dictionary<string, List<string>> categoryQuestionsAsked;


    //User data
    public int credits;
    /// <summary>
    /// Defaults to true in Awake and is overwritten only when the save file holds a non-null value.
    /// </summary>
    public bool showAds;
    /// <summary>
    /// Defaults to 2 in Awake and is overwritten only when the save file holds a non-null value.
    /// </summary>
    public int showRatePopupCounter;


    //Hold properties that we want to pass between screen as we navigate around
    private Dictionary<string, object> currentGameplayProperties;


    /// <summary>
    /// The order of steps matters here. The showAds and showRatePopupCounter defaults are set
    /// before LoadUserData so saved values replace them, while the credits default is set inside
    /// LoadUserData itself.
    /// </summary>
    void Awake() {
        DontDestroyOnLoad(gameObject);
        currentGameplayProperties = new Dictionary<string, object>();
        // Seeding "backFromGame" with false means getProperty returns false rather than null
        // before any screen has set it.
        currentGameplayProperties.Add("backFromGame", false);
        showAds = true; //default
        showRatePopupCounter = 2; //default

        //Load all the local json files and save it as a game data object
        LoadGameData();

        //Load the users own data from json and save it as an object
        LoadUserData();

    }
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Returns null for an unknown key, so callers can't tell a missing key from a stored null.
    /// </summary>
    public object getProperty(string key) {

        if(currentGameplayProperties == null) {
            return null;
        }

        if(!currentGameplayProperties.ContainsKey(key)) {
            return null;
        }

        return currentGameplayProperties[key];
    }

    /// <summary>
    /// Inserts a new key or overwrites an existing one. The store is recreated if it is null, so
    /// this works even when Awake has not run.
    /// </summary>
    public void setProperty(string key, object value) {

        if(currentGameplayProperties == null) {
            currentGameplayProperties = new Dictionary<string, object>();
        }

        if (currentGameplayProperties.ContainsKey(key)) {
            currentGameplayProperties[key] = value;
        }
        else {
            currentGameplayProperties.Add(key, value);
        }

    }

    /**
     * Load the game data into memory
     * */
    private void LoadGameData() {

        LoadCategories(); //Load categories in from local json

        LoadQuestions(); //Load all questions from each json file into one list
    }

    /// <summary>
    /// Starts from empty dictionaries and 100 credits, so with no save file the player begins with
    /// 100 credits and no progress.
    /// </summary>
    private void LoadUserData() {

        //Create dictionaries to hold the users data
        categoryPoints = new Dictionary<string, int>();
        categoryQuestionsAsked = new Dictionary<string, List<string>>();

        //default credits
        credits = 100;

        //Load any existting data that the user saved previously
        if (File.Exists(Application.persistentDataPath + "/userData.dat")) {

            //Get the saved file
            FileStream file = File.Open(Application.persistentDataPath + "/userData.dat", FileMode.Open);
            // The binder has to be set before Deserialize, so that any type outside the allowed
            // set throws a SerializationException. The finally block closes the file, but the
            // exception still leaves LoadUserData and Awake.
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            binaryFormatter.Binder = new UserDataBinder();
            UserData userData;
            try {
                userData = (UserData)binaryFormatter.Deserialize(file);
            } finally {
                file.Close();
            }


            //Add it to the data holder
            if(userData.categoryPoints != null) {
                // Saved dictionaries replace the empty ones outright rather than being merged into
                // them.
                categoryPoints = userData.categoryPoints;
            }

            if (userData.categoryQuestionsAsked != null) {
                categoryQuestionsAsked = userData.categoryQuestionsAsked;
            }

            if (userData.credits != null) {
                // The cast is reached only after the null check, so it can't throw for a missing
                // value.
                credits = (int)userData.credits;
            }

            if (userData.showAds != null) {
                showAds = (bool)userData.showAds;
            }

            if (userData.showRatePopupCounter != null) {
                showRatePopupCounter = (int)userData.showRatePopupCounter;
            }
        }
    }

    /// <summary>
    /// Overwrites the whole save file on every call. The live dictionaries are placed into UserData
    /// by reference and written as they are, and IAPManager calls this right after changing
    /// credits.
    /// </summary>
    public void SaveUserData() {
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/userData.dat");


        UserData userData = new UserData();
        userData.categoryPoints = categoryPoints;
        userData.categoryQuestionsAsked = categoryQuestionsAsked;
        userData.credits = credits;
        userData.showAds = showAds;
        userData.showRatePopupCounter = showRatePopupCounter;


        binaryFormatter.Serialize(file, userData);

        file.Close();
    }

    /// <summary>
    /// Expects categories.json to deserialize into GameData, whose categories array becomes the
    /// root level of the tree.
    /// </summary>
    private void LoadCategories() {
        string filePath = Path.Combine(Application.streamingAssetsPath, "categories.json");
        string dataAsJson = LoadJson(filePath);

        GameData loadedData = JsonUtility.FromJson<GameData>(dataAsJson);

        categories = loadedData.categories;
    }

    /// <summary>
    /// Clears the list and then fills it in a fixed order: text ABCD, text true/false, image guess,
    /// image text ABCD and image true/false.
    /// </summary>
    private void LoadQuestions() {
        questions = new List<Question>();

        LoadTextABCDQuestions();
        LoadTextTrueFalseQuestions();
        LoadImageGuessQuestions();

        LoadImageTextABCDQuestions();
        LoadImageTrueFalseQuestions();
    }

    /// <summary>
    /// Each loader copies type, category, answerType and uuid straight across. Format fields go
    /// into properties under "question" (and "image" where present), and answer data goes into
    /// answer.properties under "answers" and "correctAnswer", the keys consumers read by.
    /// </summary>
    private void LoadTextABCDQuestions() {
        string filePath = Path.Combine(Application.streamingAssetsPath, "textAbcdQuestions.json");
        string dataAsJson = LoadJson(filePath);

        TextABCDQuestionList loadedData = JsonUtility.FromJson<TextABCDQuestionList>(dataAsJson);

        foreach(TextABCDQuestion question in loadedData.questions) {
            Question newQuestion = new Question();
            newQuestion.type = question.type;
            newQuestion.category = question.category;
            newQuestion.answerType = question.answerType;
            newQuestion.uuid = question.uuid;

            newQuestion.properties = new Dictionary<string, object>();
            newQuestion.properties.Add("question", question.question);

            newQuestion.answer = new Answer();
            newQuestion.answer.properties = new Dictionary<string, object>();
            // Multiple-choice formats store both the option list and the correct answer.
            newQuestion.answer.properties.Add("answers", question.answer.answers);
            newQuestion.answer.properties.Add("correctAnswer", question.answer.correctAnswer);

            questions.Add(newQuestion);
        }
    }

    private void LoadTextTrueFalseQuestions() {

        string filePath = Path.Combine(Application.streamingAssetsPath, "textTrueFalseQuestions.json");
        string dataAsJson = LoadJson(filePath);

        TextTrueFalseQuestionList loadedData = JsonUtility.FromJson<TextTrueFalseQuestionList>(dataAsJson);

        foreach (TextTrueFalseQuestion question in loadedData.questions) {
            Question newQuestion = new Question();
            newQuestion.type = question.type;
            newQuestion.category = question.category;
            newQuestion.answerType = question.answerType;
            newQuestion.uuid = question.uuid;

            newQuestion.properties = new Dictionary<string, object>();
            newQuestion.properties.Add("question", question.question);

            newQuestion.answer = new Answer();
            newQuestion.answer.properties = new Dictionary<string, object>();
            // True/false formats store only "correctAnswer", with no "answers" key.
            newQuestion.answer.properties.Add("correctAnswer", question.answer.correctAnswer);

            questions.Add(newQuestion);
        }
    }

    private void LoadImageGuessQuestions() {

        string filePath = Path.Combine(Application.streamingAssetsPath, "imageGuessQuestions.json");
        string dataAsJson = LoadJson(filePath);

        ImageGuessQuestionList loadedData = JsonUtility.FromJson<ImageGuessQuestionList>(dataAsJson);

        foreach (ImageGuessQuestion question in loadedData.questions) {
            Question newQuestion = new Question();
            newQuestion.type = question.type;
            newQuestion.category = question.category;
            newQuestion.answerType = question.answerType;
            newQuestion.uuid = question.uuid;

            newQuestion.properties = new Dictionary<string, object>();
            newQuestion.properties.Add("question", question.question);
            // Image formats add an "image" entry holding the value from the JSON.
            newQuestion.properties.Add("image", question.image);

            newQuestion.answer = new Answer();
            newQuestion.answer.properties = new Dictionary<string, object>();
            newQuestion.answer.properties.Add("correctAnswer", question.answer.correctAnswer);

            questions.Add(newQuestion);
        }
    }

    private void LoadImageTextABCDQuestions() {

        string filePath = Path.Combine(Application.streamingAssetsPath, "imageTextAbcdQuestions.json");
        string dataAsJson = LoadJson(filePath);

        ImageTextABCDQuestionList loadedData = JsonUtility.FromJson<ImageTextABCDQuestionList>(dataAsJson);

        foreach (ImageTextABCDQuestion question in loadedData.questions) {
            Question newQuestion = new Question();
            newQuestion.type = question.type;
            newQuestion.category = question.category;
            newQuestion.answerType = question.answerType;
            newQuestion.uuid = question.uuid;

            newQuestion.properties = new Dictionary<string, object>();
            newQuestion.properties.Add("question", question.question);
            newQuestion.properties.Add("image", question.image);

            newQuestion.answer = new Answer();
            newQuestion.answer.properties = new Dictionary<string, object>();
            newQuestion.answer.properties.Add("answers", question.answer.answers);
            newQuestion.answer.properties.Add("correctAnswer", question.answer.correctAnswer);

            questions.Add(newQuestion);
        }

    }

    private void LoadImageTrueFalseQuestions() {
        string filePath = Path.Combine(Application.streamingAssetsPath, "imageTrueFalseQuestions.json");
        string dataAsJson = LoadJson(filePath);

        ImageTrueFalseQuestionList loadedData = JsonUtility.FromJson<ImageTrueFalseQuestionList>(dataAsJson);

        foreach (ImageTrueFalseQuestion question in loadedData.questions) {
            Question newQuestion = new Question();
            newQuestion.type = question.type;
            newQuestion.category = question.category;
            newQuestion.answerType = question.answerType;
            newQuestion.uuid = question.uuid;

            newQuestion.properties = new Dictionary<string, object>();
            newQuestion.properties.Add("question", question.question);
            newQuestion.properties.Add("image", question.image);

            newQuestion.answer = new Answer();
            newQuestion.answer.properties = new Dictionary<string, object>();
            newQuestion.answer.properties.Add("correctAnswer", question.answer.correctAnswer);

            questions.Add(newQuestion);
        }
    }

    /// <summary>
    /// Searches the whole loaded tree, starting from the root categories.
    /// </summary>
    public Category GetCategory(string categoryId) {
        return GetCategory(categoryId, categories);
    }

    /// <summary>
    /// Depth-first search that checks a category and then its whole subtree before moving on to the
    /// next sibling, returning the first id match or null. For example, with roots [A(children
    /// [B]), C], a search for "B" fails on A, recurses into [B], and returns B without ever
    /// visiting C.
    /// </summary>
    public Category GetCategory(string categoryId, Category[] categoriesToCheck) {

        foreach (Category category in categoriesToCheck) {

            if (category.id.Equals(categoryId)) {
                return category;
            }

            //Then go deeper in the tree of the childs
            if (category.categories != null && category.categories.Length > 0) {
                Category foundCategory = GetCategory(categoryId, category.categories);
                if (foundCategory != null) {
                    return foundCategory;
                }
            }

        }

        return null;
    }

    /// <summary>
    /// Searches the tree of the GameDataManager found in the scene rather than this instance's own
    /// field.
    /// </summary>
    public Category GetParentCategory(Category category) {

        GameDataManager gameData = FindObjectOfType<GameDataManager>();

        return GetParentCategory(category, gameData.categories);
    }

    //This function find the parent category object for a particualr category by iterating through tree and comparing IDs
    public Category GetParentCategory(Category category, Category[] availableCategories) {

        // A candidate is the parent when one of its direct children has the target's id. Example:
        // roots [A(children [B(children [C]))], looking for C's parent: A's child B does not
        // match, but B has children, so the search recurses on [B], where B's child C matches and
        // B is returned. A root category or an unknown id gives null.
        foreach (Category availableCategory in availableCategories) {

            if (availableCategory.categories != null) {

                foreach (Category checkingCategory in availableCategory.categories) {

                    //If the category belongs there, return this category
                    if (checkingCategory.id.Equals(category.id)) {
                        return availableCategory;
                    }

                    //Then go deeper in the tree
                    if (checkingCategory.categories != null) {
                        // The recursion runs on the candidate's own child list, so each child with
                        // children becomes a candidate at the next level.
                        Category lookForParentCategory = GetParentCategory(category, availableCategory.categories);
                        if (lookForParentCategory != null) {
                            return lookForParentCategory;
                        }
                    }

                }

            }
        }

        return null; //couldnt find a parent category

    }



    /// <summary>
    /// Uses the same Android/other split as LoadJPG. The empty loop blocks the caller until the
    /// request is done, so the full text comes back synchronously.
    /// </summary>
    private string LoadJson(string filename) {
        string dataAsJson;

        if (Application.platform == RuntimePlatform.Android) {
            WWW loadingReader = new WWW(filename);
            while (!loadingReader.isDone) { }
            dataAsJson = loadingReader.text;
        }
        else {
            dataAsJson = File.ReadAllText(filename);
        }

        return dataAsJson;
    }

    /// <summary>
    /// The file name is relative to the streaming assets folder. On non-Android platforms a 2x2
    /// texture is created only as a container, and LoadImage resizes it to the decoded image.
    /// </summary>
    public static Texture2D LoadJPG(string filename) {
        Texture2D texture = null;

        string filePath = Path.Combine(Application.streamingAssetsPath, filename);

        //On android, File.ReadAllBytes can't read the streaming assets, so WWW is used to read it instead
        if (Application.platform == RuntimePlatform.Android) {
            WWW textureLoader = new WWW(filePath);
            while (!textureLoader.isDone) { }
            texture = textureLoader.texture;
        }
        else {
            byte[] fileData = File.ReadAllBytes(filePath);
            texture = new Texture2D(2, 2);
            texture.LoadImage(fileData);
        }

        return texture;
    }

    /**
     * Get the overall progress of the user 
     * */
    public int GetProgressOverall() {
        int totalPoints = 0;
        foreach(KeyValuePair<string, int> entry in categoryPoints) {
            totalPoints += entry.Value;
        }
        return totalPoints;
    }


}
