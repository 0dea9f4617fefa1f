/*
 * Writes questions as one Moodle XML quiz file, with a category entry first followed by each
 * question's XML in the given order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quizgenerator.Interfaces;
using Quizgenerator.Models.MoodleXml;
using Quizgenerator.Models.Question;

namespace Quizgenerator.Services
{
    public class XmlQuestionExporter : IQuestionExporter
    {
        public void Save(IEnumerable<Question> questions, string path, string category)
        {
            var quiz = new XmlQuiz();
            var allQuestions = new List<XmlQuestion>
            {
                new XmlQuestion
                {
                    // The category entry carries the category name and is not created from a
                    // Question model.
                    type = "category",
                    Category = new FormattedText(category, null)
                }
            };
            allQuestions.AddRange(questions.Select(question => question.GetXmlQuestion()));

            quiz.Questions = allQuestions.ToArray();

            SerializeQuiz(quiz, path);
        }

        private void SerializeQuiz(XmlQuiz quiz, string path)
        {
            var serializer = new XmlSerializer(typeof (XmlQuiz));
            // StreamWriter creates or overwrites the file at the path.
            using (TextWriter writer = new StreamWriter(path))
            {
                serializer.Serialize(writer, quiz);
            }
        }
    }
}
