/// <summary>
/// Shape of imageTextAbcdQuestions.json: a text abcd question with an image under StreamingAssets.
/// </summary>
[System.Serializable]
public class ImageTextABCDQuestionList {
    public ImageTextABCDQuestion[] questions;
}

[System.Serializable]
public class ImageTextABCDQuestion : TextABCDQuestion {
    public string image;
}
