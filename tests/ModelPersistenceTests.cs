/*
 * Builds model trees from object, list and scalar VSDModelObject nodes and checks that
 * VSDModelObjectPersistence turns them into text and back without loss. The round trip must also
 * reproduce the first text exactly when the parsed tree is serialized again. A second check covers
 * carriage-return handling during XML parsing.
 */
using com.quavanex.alsavel.codegen.Infra.Interfaces.ComponentModel;
using Xunit;

namespace com.quavanex.alsavel.codegen.Infra.Tests
{
    public class ModelPersistenceTests
    {
        /// <summary>
        /// Called with no items, this gives an empty list node.
        /// </summary>
        private static VSDModelObject NewList(params VSDModelObject[] iItems)
        {
            VSDModelObject list = new VSDModelObject(VSDModelObjectType.ListType);
            list.ListItems.AddRange(iItems);
            return list;
        }

        /// <summary>
        /// A scalar carries its text through SetValue, not through an attribute.
        /// </summary>
        private static VSDModelObject NewScalar(string iValue)
        {
            VSDModelObject scalar = new VSDModelObject(VSDModelObjectType.ScalarType);
            scalar.SetValue(iValue);
            return scalar;
        }

        /// <summary>
        /// An object node identified only by its Id attribute.
        /// </summary>
        private static VSDModelObject NewItem(string iId)
        {
            VSDModelObject item = new VSDModelObject(VSDModelObjectType.ObjectType);
            item.SetAttribute("Id", iId);
            return item;
        }

        [Fact]
        public void TreeSurvivesSerializeAndDeserialize()
        {
            VSDModelObject root = new VSDModelObject(VSDModelObjectType.ObjectType);
            root.SetAttribute("Name", "Model");
            // The embedded newline checks that multi-line attribute text comes back unchanged.
            root.SetAttribute("Description", "first line\nsecond line");
            root.SetProperty("Tags", NewList(NewScalar("a"), NewScalar("b")));
            root.SetProperty("Items", NewList(NewItem("1"), NewItem("2")));
            // Checks that an empty list is read back as a list with zero items, without being
            // dropped or changing kind.
            root.SetProperty("Empty", NewList());

            string text = VSDModelObjectPersistence.Serialize(root);
            VSDModelObject back = VSDModelObjectPersistence.Deserialize(text);

            // The root element name and the absence of carriage returns are fixed traits of the
            // output.
            Assert.StartsWith("<AlsaVelCodeGen", text);
            Assert.DoesNotContain("\r", text);
            Assert.Equal("Model", back.GetAttribute("Name"));
            Assert.Equal("first line\nsecond line", back.GetAttribute("Description"));
            VSDModelObject tags = back.GetProperty("Tags");
            Assert.Equal(new[] { "a", "b" }, tags.ListItems.ConvertAll(tag => tag.GetValue()));
            VSDModelObject items = back.GetProperty("Items");
            Assert.Equal(new[] { "1", "2" }, items.ListItems.ConvertAll(item => item.GetAttribute("Id")));
            Assert.Equal(VSDModelObjectType.ListType, back.GetProperty("Empty").ModelObjectType);
            Assert.Equal(0, back.GetProperty("Empty").GetListSize());
            // Serializing the reread tree must give identical text, so the output layout is
            // deterministic.
            Assert.Equal(text, VSDModelObjectPersistence.Serialize(back));
        }

        [Fact]
        public void StringToXmlDropsCarriageReturns()
        {
            // The carriage return inside CDATA is removed, so "a\rb" reads back as "ab".
            Assert.Equal("ab", VSDModelObjectPersistence.StringToXml("<A><![CDATA[a\rb]]></A>").DocumentElement.InnerText);
        }
    }
}
