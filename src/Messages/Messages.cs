namespace Quizgenerator.Messages
{
    using System.Collections.Generic;
    using Models.Question;

    /// <summary>
    /// Message representing questions read in from a file/folder
    /// </summary>
    public class AddLoadedQuestions
    {
        public IEnumerable<Question> Questions { get; set; }

        /// <summary>
        /// The sequence is stored as given, not copied, so a lazy query runs again for each reader.
        /// </summary>
        public AddLoadedQuestions(IEnumerable<Question> questions)
        {
            this.Questions = questions;
        }
    }

    /// <summary>
    /// Sent when a new question is created through the Create New Question command
    /// </summary>
    public class AddNewQuestion
    {
        public Question Question { get; set; }
    }

    /// <summary>
    /// Sent when all questions have been requested.
    /// </summary>
    public class AllQuestions
    {
        public IEnumerable<Question> Questions { get; set; }
    }

    /// <summary>
    /// A selected question from the covered questions list.
    /// </summary>
    public class QuestionToEditSelected
    {
        public Question Question { get; set; }
    }

    /// <summary>
    /// A request to retrieve all question
    /// </summary>
    public class RequestQuestions
    {
    }
}
