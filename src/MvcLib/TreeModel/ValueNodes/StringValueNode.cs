using System.Collections.Generic;
using Fenlalio.CommonLibrary.MvcLib.Expressions;

namespace Fenlalio.CommonLibrary.MvcLib.TreeModel.ValueNodes
{
    /// <summary>
    /// A node of the value tree that holds one string.
    /// </summary>
    public class StringValueNode : StringValueWrapper
    {
        public StringValueNode(string value) : base(value)
        {
        }

        public static explicit operator string(StringValueNode node)
        {
            return node.Value;
        }
    }

    /// <summary>
    /// The string nodes under one parent, in the order they were added.
    /// </summary>
    public class StringValueNodeCollection : List<StringValueNode>
    {
        public void AddChildValueNode(string[] values)
        {
            foreach (string value in values)
            {
                Add(new StringValueNode(value));
            }
        }
    }
}
