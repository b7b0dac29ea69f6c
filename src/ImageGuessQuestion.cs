/// <summary>
/// Shape of imageGuessQuestions.json. correctAnswer is the word to spell; a space or a line break
/// splits it into words or lines.
/// </summary>
[System.Serializable]
public class ImageGuessQuestionList {
    public ImageGuessQuestion[] questions;
}

[System.Serializable]
public class ImageGuessQuestion {
    public string uuid;
    public string type;
    public string category;
    public string answerType;
    public string question;
    public string image;
    public GuessAnswer answer;
}

[System.Serializable]
public class GuessAnswer {
    public string correctAnswer;
}
