using Core.Attributes;
using Core.Extensions;
using Core.Web.WebBase.HtmlBuilders;

namespace Core.Business.Entities
{
    /// <summary>
    /// Marks a config property with the permissions that may edit it, its tab and unit; subclasses
    /// decide the input control.
    /// </summary>
    public class ConfigAttribute : PropertyInfoAttribute
    {
        /// <summary>
        /// With no ids, PermissionIds keeps its default {0}; any ids replace it.
        /// </summary>
        public ConfigAttribute(params int[] permissionIds)
        {
            if (permissionIds.Length > 0)
            {
                PermissionIds = permissionIds;
            }
        }

        /// <summary>
        /// Quyền dc thao tác
        /// </summary>
        public int[] PermissionIds { get; set; } = new int[] { 0 };

        /// <summary>
        /// Hiển thị trên tab nào
        /// valuetype: Company.Config.Item.EnumTab
        /// </summary>
        public object Tab { get; set; }

        /// <summary>
        /// Chỉ sử dụng Popup để set value cho thuộc tính
        /// </summary>
        public bool UseOnlyPopup { get; set; }

        /// <summary>
        /// Đơn vị của giá trị input, Ví dụ: %, kg
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// Base gives no input; subclasses override to build one.
        /// </summary>
        public virtual IHtml GetInput()
        {
            return null;
        }
    }

    /// <summary>
    /// Base attribute hiện 1 input số
    /// </summary>
    public class ConfigInputNumericAttribute : ConfigAttribute
    {
        /// <summary>
        /// This class has no constructor taking ids, so PermissionIds stays {0} unless set by named
        /// argument.
        /// </summary>
        public override IHtml GetInput()
        {
            return new Input()
                .IsNumeric();
        }
    }

    /// <summary>
    /// Base attribute hiện 1 input
    /// </summary>
    public class ConfigInputTextAreaAttribute : ConfigAttribute
    {
        public ConfigInputTextAreaAttribute(params int[] permissionIds) : base(permissionIds)
        {

        }

        /// <summary>
        /// Width
        /// </summary>
        public int Cols { get; set; } = 5;

        /// <summary>
        /// Height
        /// </summary>
        public int Rows { get; set; } = 20;

        /// <summary>
        /// Cols and Rows default to 5 and 20 unless set on the attribute.
        /// </summary>
        public override IHtml GetInput()
        {
             return new Input()
                  .TypeTextArea(Cols, Rows);
        }
    }

    /// <summary>
    /// Base attribute hiện 1 input
    /// </summary>
    public class ConfigInputHtmlAttribute : ConfigAttribute
    {
        public ConfigInputHtmlAttribute(params int[] permissionIds) : base(permissionIds)
        {

        }

        /// <summary>
        /// Width
        /// </summary>
        public int Cols { get; set; } = 5;

        /// <summary>
        /// Height
        /// </summary>
        public int Rows { get; set; } = 20;

        public override IHtml GetInput()
        {
            return new Input()
                 .TypeEditor(Cols, Rows);
        }
    }

    /// <summary>
    /// Base attribute hiện list select
    /// </summary>
    public abstract class ConfigSelectAttribute : ConfigAttribute
    {
        public bool Multiple { get; set; }

        /// <summary>
        /// Calls the base with no ids, so PermissionIds starts as {0}.
        /// </summary>
        protected ConfigSelectAttribute() : base()
        {

        }

        public override IHtml GetInput()
        {
            var input = InputType.CreateInstance<IHtml>();
            // Multiple is applied through IMultiple without a check; ISelectCan is used only when
            // the input implements it.
            input.As<IMultiple>().Multiple(Multiple);

            if (input.Is<ISelectCan>())
            {
                input.As<ISelectCan>().Can(true, true);
            }

            return input;
        }

        protected abstract string InputType { get; }
    }
}
