/// <summary>
/// Shape of textTrueFalseQuestions.json.
/// </summary>
[System.Serializable]
public class TextTrueFalseQuestionList {
    public TextTrueFalseQuestion[] questions;
}

[System.Serializable]
public class TextTrueFalseQuestion {
    public string uuid;
    public string type;
    public string category;
    public string answerType;
    public string question;
    public TrueFalseAnswer answer;
}

[System.Serializable]
public class TrueFalseAnswer {
    /// <summary>
    /// Unlike ABCDAnswer's index, correctAnswer here is a bool: the statement is either true or
    /// false.
    /// </summary>
    public bool correctAnswer;
}
