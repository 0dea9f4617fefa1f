/*
 * Builds questions from type names and records message-box text in one object, and Load passes
 * that object to the importer in both roles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quizgenerator.Attributes;
using Quizgenerator.Interfaces;
using Quizgenerator.Models.MoodleXml;
using Quizgenerator.Models.Question;

namespace Quizgenerator.Tests
{
    /// <summary>
    /// QuestionFactory scans every type of the assembly, and the WPF types don't load under Mono.
    /// This one maps the seven question classes by their QuestionType attribute and creates them
    /// as QuestionFactory does.
    /// </summary>
    public class TestQuestionFactory : IQuestionFactory, IMessageBoxService
    {
        /// <summary>
        /// Keyed by each class's QuestionTypeAttribute Name; a class lacking the attribute, or two
        /// sharing a name, makes type initialization throw.
        /// </summary>
        private static readonly Dictionary<string, Type> Types = new[]
            {
                typeof(Cloze), typeof(Essay), typeof(Match), typeof(Multichoice),
                typeof(Numerical), typeof(Shortanswer), typeof(TrueFalse)
            }
            .ToDictionary(t => ((QuestionTypeAttribute)Attribute.GetCustomAttribute(t, typeof(QuestionTypeAttribute))).Name);

        public readonly List<string> Messages = new List<string>();

        public Question CreateInstanceById(string type, XmlQuestion q)
        {
            // An unknown type throws KeyNotFoundException, which HasType lets callers avoid.
            return (Question)Activator.CreateInstance(Types[type], q);
        }

        public bool HasType(string type)
        {
            return Types.ContainsKey(type);
        }

        public GenericMessageBoxResult Show(string message, string caption, GenericMessageBoxButton buttons)
        {
            // Answers Ok whatever the buttons, so every prompt goes ahead without input.
            Show(message, caption);
            return GenericMessageBoxResult.Ok;
        }

        public void Show(string message, string caption)
        {
            Messages.Add(message);
        }

        public static List<Question> Load(string path, TestQuestionFactory factory = null)
        {
            factory = factory ?? new TestQuestionFactory();
            // Result blocks until the import ends and wraps any failure in an AggregateException.
            return new Services.XmlQuestionImporter(factory, factory).LoadAsync(path).Result.ToList();
        }
    }
}
