/*
 * Checks GroupVariantsCollection lookup by ResizeAction: the indexer returns the variant added
 * last for an action and null for an action with none, while Count keeps every added variant.
 */
using Infragistics;
using Infragistics.Controls.Menus;
using Xunit;

namespace Tests.Ribbon
{
    public class RibbonTests
    {
        // Group resizing asks a group's variants for an action (Variants[action] != null decides
        // whether large or normal tools may shrink).
        [Fact]
        public void GroupVariantsAreFoundByResizeActionAndALaterDuplicateReplacesTheFirst()
        {
            GroupVariantsCollection variants = new GroupVariantsCollection();
            GroupVariant large = new GroupVariant { ResizeAction = GroupVariantResizeAction.ReduceImageAndTextLargeTools };
            GroupVariant collapse = new GroupVariant { ResizeAction = GroupVariantResizeAction.CollapseRibbonGroup };
            GroupVariant collapseAgain = new GroupVariant { ResizeAction = GroupVariantResizeAction.CollapseRibbonGroup, Priority = 2 };
            variants.Add(large);
            variants.Add(collapse);
            variants.Add(collapseAgain);

            Assert.Same(large, variants[GroupVariantResizeAction.ReduceImageAndTextLargeTools]);
            Assert.Same(collapseAgain, variants[GroupVariantResizeAction.CollapseRibbonGroup]);
            Assert.Null(variants[GroupVariantResizeAction.ReduceImageAndTextNormalTools]);
            // Count stays 3: the duplicate is stored as well, and only the lookup favours it.
            Assert.Equal(3, variants.Count);

            // Index 1 holds the first collapse variant; afterwards the test expects null for
            // CollapseRibbonGroup even though collapseAgain is still in the collection.
            variants.RemoveAt(1);
            Assert.Null(variants[GroupVariantResizeAction.CollapseRibbonGroup]);
            Assert.Same(large, variants[GroupVariantResizeAction.ReduceImageAndTextLargeTools]);
        }
    }
}
