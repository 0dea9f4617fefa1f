/*
 * Supplies fixed sample data instead of reading anything. LoadAsync ignores its path and returns
 * ten true/false questions named Question_0 to Question_9, all with the same text, through
 * Task.Run.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Quizgenerator.Interfaces;
using Quizgenerator.Models;
using Quizgenerator.Models.Question;

namespace Quizgenerator.Design
{
    public class DesignQuestionImporter : IQuestionImporter
    {
        public async Task<IEnumerable<Question>> LoadAsync(string path)
        {
            var questions = new List<Question>();

            for (int i = 0; i < 10; ++i)
            {
                questions.Add(new TrueFalse() { Name = "Question_" + i, QuestionText = "Whats up?" });
            }

            return await Task.Run(() => questions);
        }
    }
}
