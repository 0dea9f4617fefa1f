/*
 * Carries ribbon group data in its Groups list; defines no behavior.
 */
using System.Collections.Generic;
using Quizgenerator.Models.Ribbon;

namespace Quizgenerator.Messages
{
    public class RemoveGroupFromRibbon
    {
        public List<RibbonGroupData> Groups { get; set; }
    }
}
