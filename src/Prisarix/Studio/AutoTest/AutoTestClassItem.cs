/*
 * Groups auto-test items under one tree node and reports their combined result. The group status
 * is recomputed from the children that implement IAutoTestItem each time it is read, and the node
 * image is chosen from that status on every read. RunTest runs the children in order and then
 * signals an image change. UpdateTestState signals an image change on this node and then on each
 * enclosing AutoTestClassItem, so a change in one test reaches the top of a nested group chain.
 */
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Platform;
using Prisarix.Platform.AutoTest;
using System.Windows.Threading;

namespace Prisarix.Studio.AutoTest
{
    public class AutoTestClassItem : ItemComposite
    {
        public AutoTestClassItem(object targetObj)
        {
            this.TargetObj = targetObj;
            TargetClass = targetObj?.GetType();

            IsCategorized = true;
        }

        public override string Text
        {
            // TypeAttr text is used when it is non-empty. Otherwise the target class name is used.
            // A group built with a null target object falls back to the literal label.
            get => string.IsNullOrEmpty(TypeAttr?.Text) == false ? TypeAttr.Text : TargetClass != null ? TargetClass.Name : "Group Tests";
        }

        public Dispatcher GetDispatcher()
        {
            // Only a group whose direct parent is an AutoTestRootItem gets a dispatcher; a group
            // nested under another group gets null.
            return (Parent as AutoTestRootItem)?.Dispatcher;
        }

        public void UpdateTestState()
        {
            OnImagesChanged();

            (this.Parent as AutoTestClassItem)?.UpdateTestState();
        }

        public override string Category
        {
            // Without TypeAttr the category is empty. With it, an empty attribute category falls
            // back to the target assembly name, which is null when there is no target class.
            get => TypeAttr != null ? !string.IsNullOrEmpty(TypeAttr.Category) ? TypeAttr.Category : TargetClass?.Assembly.GetName().Name : string.Empty;
        }

        public AutoTestStatusEnum AutoTestStat
        {
            get
            {
                // Processing beats Fail, Fail beats Success, and a group with no test children
                // is Unknown.
                AutoTestStatusEnum stat = AutoTestStatusEnum.Unknown;

                // Children in the Unknown state never change the result, so children [Success,
                // Unknown] give Success. Items that do not implement IAutoTestItem are ignored.
                foreach (IAutoTestItem child in Children.OfType<IAutoTestItem>())
                {
                    if (child.AutoTestStat == AutoTestStatusEnum.Processing)
                    {
                        stat = AutoTestStatusEnum.Processing;
                    }
                    else if (child.AutoTestStat == AutoTestStatusEnum.Fail && stat != AutoTestStatusEnum.Processing)
                    {
                        stat = AutoTestStatusEnum.Fail;
                    }
                    else if (child.AutoTestStat == AutoTestStatusEnum.Success && stat == AutoTestStatusEnum.Unknown)
                    {
                        stat = AutoTestStatusEnum.Success;
                    }
                }
                return stat;
            }
        }

        public object TargetObj { get; }
        public Type TargetClass { get; }

        public CwTestClassAttribute TypeAttr { get; set; }

        public void RunTest()
        {
            foreach (IAutoTestItem item in Children.OfType<IAutoTestItem>())
            {
                item.RunTest();
            }
            // The image is refreshed after every child has been started, so the group icon
            // reflects the statuses the children report at that point.
            OnImagesChanged();
        }

        public override IEnumerable<Enum> Images
        {
            get
            {
                // The default branch also covers Unknown, so a group with no test children shows
                // the plain test image.
                switch (AutoTestStat)
                {
                    case AutoTestStatusEnum.Processing:
                        return new List<Enum>() {
                            Prisarix.Platform.Images.Loading
                        };
                    case AutoTestStatusEnum.Success:
                        return new List<Enum>() {
                            Prisarix.Platform.Images.Success16
                        };
                    case AutoTestStatusEnum.Fail:
                        return new List<Enum>() {
                            Prisarix.Platform.Images.Error
                        };
                    default:
                        return new List<Enum>() {
                            Prisarix.Platform.Images.Test
                        };
                }
            }
        }
    }
}
