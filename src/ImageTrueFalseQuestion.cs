/// <summary>
/// Shape of imageTrueFalseQuestions.json: a true/false question with an image under StreamingAssets.
/// </summary>
[System.Serializable]
public class ImageTrueFalseQuestionList {
    public ImageTrueFalseQuestion[] questions;
}

[System.Serializable]
public class ImageTrueFalseQuestion : TextTrueFalseQuestion {
    public string image;
}
