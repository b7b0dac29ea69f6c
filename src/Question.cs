using System.Collections.Generic;

/// <summary>
/// The shared shape every question file is flattened into by GameDataManager. The screens read
/// "question" and "image" from properties, and "answers" and "correctAnswer" from the answer.
/// </summary>
public class Question {
    public string uuid;
    public string type;
    public string category;
    public string answerType;
    public Dictionary<string, object> properties;
    public Answer answer;
}

public class Answer {
    public Dictionary<string, object> properties;
}
