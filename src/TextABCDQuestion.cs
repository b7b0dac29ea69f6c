using System.Collections.Generic;

/// <summary>
/// Shape of textAbcdQuestions.json. correctAnswer is an index into answers.
/// </summary>
[System.Serializable]
public class TextABCDQuestionList {
    public TextABCDQuestion[] questions;
}

[System.Serializable]
public class TextABCDQuestion {
    public string uuid;
    public string type;
    public string category;
    public string answerType;
    public string question;
    public ABCDAnswer answer;
}

[System.Serializable]
public class ABCDAnswer {
    public List<string> answers;
    public int correctAnswer;
}
