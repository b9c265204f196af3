using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Fenlalio.CommonLibrary.MvcLib.Expressions;
using Fenlalio.CommonLibrary.MvcLib.ViewElements.Triggers;

namespace Fenlalio.CommonLibrary.MvcLib.ViewElements.Elements
{
    /// <summary>
    /// A drop-down whose options come from its ItemCreator, after a blank one when
    /// AddDefaultOption is set.
    /// </summary>
    public class MVCViewSelect : MVCViewElement
    {
        public bool AddDefaultOption { get; set; }
        public IMVCViewOptionCreator ItemCreator { get; set; }

        /// <summary>Elements written after the select, such as a script that enhances it.</summary>
        public List<MVCViewElement> Instructions { get; } = new List<MVCViewElement>();

        /// <summary>Scripts run when another option is chosen.</summary>
        public List<MVCViewElementJavascriptTrigger> OnChange { get; } = new List<MVCViewElementJavascriptTrigger>();

        protected override string TagName
        {
            get { return "select"; }
        }

        protected override void RenderInternal(HtmlTextWriter writer)
        {
            base.RenderInternal(writer);
            foreach (MVCViewElement instruction in Instructions)
            {
                instruction.Render(writer);
            }
        }

        protected override void WriteAttributes(HtmlTextWriter writer)
        {
            base.WriteAttributes(writer);
            if (OnChange.Count > 0)
                writer.WriteAttribute("onchange", string.Join("; ", OnChange.Select(trigger => trigger.Javascript)));
        }

        protected override void WriteChildren(HtmlTextWriter writer)
        {
            if (AddDefaultOption)
                new MVCViewOption { Value = new StringValueWrapper("") }.Render(writer);
            foreach (MVCViewOption option in ItemCreator.CreateOptions())
            {
                option.Render(writer);
            }
        }
    }

    /// <summary>
    /// An option of a select: its text, the value it submits, and whether it is chosen.
    /// </summary>
    public class MVCViewOption : MVCViewSpan
    {
        public StringValueWrapper Value { get; set; }
        public bool Selected { get; set; }

        protected override string TagName
        {
            get { return "option"; }
        }

        protected override void WriteAttributes(HtmlTextWriter writer)
        {
            writer.WriteAttribute("value", Value?.Value);
            if (Selected)
                writer.WriteAttribute("selected", "selected");
            base.WriteAttributes(writer);
        }
    }

    /// <summary>
    /// Creates the options of a select.
    /// </summary>
    public interface IMVCViewOptionCreator
    {
        IEnumerable<MVCViewOption> CreateOptions();
    }

    /// <summary>
    /// Creates one option per node of a collection, in its order.
    /// </summary>
    /// <typeparam name="TNode">The type of the nodes.</typeparam>
    /// <typeparam name="TValue">The primitive type of the nodes' values.</typeparam>
    public class MVCViewOptionPrimitiveValueNodeCollectionCreator<TNode, TValue> : IMVCViewOptionCreator
    {
        private readonly IEnumerable<TNode> _collection;
        private readonly Func<TNode, MVCViewOption> _createOption;

        public MVCViewOptionPrimitiveValueNodeCollectionCreator(IEnumerable<TNode> collection, Func<TNode, MVCViewOption> createOption)
        {
            _collection = collection;
            _createOption = createOption;
        }

        public IEnumerable<MVCViewOption> CreateOptions()
        {
            return _collection.Select(_createOption);
        }
    }
}
