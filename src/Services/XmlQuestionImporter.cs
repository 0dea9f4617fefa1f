/*
 * Reads a Moodle XML quiz file on a worker thread and turns each entry whose type the factory
 * knows into a Question model, skipping the others. Unnamed questions are then named from the quiz
 * name and a running number. Any failure inside Load is reported through the message box service
 * and yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Quizgenerator.Interfaces;
using Quizgenerator.Models.MoodleXml;
using Quizgenerator.Models.Question;

namespace Quizgenerator.Services
{
    public class XmlQuestionImporter : IQuestionImporter
    {
        private readonly IQuestionFactory questionFactory;
        private readonly IMessageBoxService messageBoxService;

        public XmlQuestionImporter(IQuestionFactory questionFactory, IMessageBoxService messageBoxService)
        {
            this.questionFactory = questionFactory;
            this.messageBoxService = messageBoxService;
        }

        public async Task<IEnumerable<Question>> LoadAsync(string path)
        {
            // Errors inside Load's try block end as an empty list rather than a faulted task.
            return await Task.Run(() => Load(path));
        }

        private IEnumerable<Question> Load(string path)
        {
            try
            {
                var quiz = DeserializeQuiz(path);
                // The query in CreateQuestions is lazy and calls the factory anew on each pass, so
                // ToList keeps the instances that GenerateQuestionName renames.
                var questions = CreateQuestions(quiz).ToList();
                GenerateQuestionName(questions, ReadQuizName(quiz));
                return questions;
            }
            catch (Exception ex)
            {
                var errMessage = new StringBuilder();
                errMessage.AppendLine("Es ist ein Fehler beim einlesen der Datei aufgetreten. Bitte achten Sie darauf, dass es sich um eine Moodle-XML Datei handelt.");
                errMessage.AppendLine("Fehlermeldung:");
                errMessage.AppendLine(ex.Message);
                errMessage.AppendLine("Dateiname: " + path);
                errMessage.AppendLine(ex.StackTrace);
                messageBoxService.Show(errMessage.ToString(), "Fehler");
            }
            return new List<Question>();
        }

        private XmlQuiz DeserializeQuiz(string path)
        {
            var serializer = new XmlSerializer(typeof(XmlQuiz));
            using (var reader = new StreamReader(path))
            {
                return (XmlQuiz)serializer.Deserialize(reader);
            }
        }

        private IEnumerable<Question> CreateQuestions(XmlQuiz quiz)
        {
            return quiz.Questions.Where(question => questionFactory.HasType(question.type))
                .Select(question => questionFactory.CreateInstanceById(question.type, question));
        }

        private string ReadQuizName(XmlQuiz quiz)
        {
            try
            {
                return quiz.Questions
                    .Where(question => question.type == "category")
                    .Select(question => question.Category.Content.Split('/')[2])
                    .FirstOrDefault();
            }
            catch (Exception)
            {
                return "";

            }
        }

        private void GenerateQuestionName(IEnumerable<Question> questions, string quizName)
        {
            var index = 0;
            // Only blank names are numbered, counting from 1: with quiz name "c", two unnamed
            // questions become "c 1" and "c 2".
            foreach (var question in questions.Where(question => string.IsNullOrWhiteSpace(question.Name)))
            {
                index++;
                question.Name = quizName + " " + index;
            }
        }
    }
}
