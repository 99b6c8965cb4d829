/*
 * Pairs a file path, kept in TemplateName, with the element items stored there.
 */
namespace QUABERIX.Core.LayoutManager
{
    using System.Collections.Generic;

    public class TemplateInfo
    {
        public string TemplateName { get; set; }

        public List<ElementItem> ElementItems { get; set; }
    }
}
