/*
 * Carries a list of ribbon group data in Groups; no behavior.
 */
using System.Collections.Generic;
using Quizgenerator.Models.Ribbon;

namespace Quizgenerator.Messages
{
  public class AddGroupToRibbon
  {
    public List<RibbonGroupData> Groups { get; set; }
  }
}
