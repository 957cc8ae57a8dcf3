/*
 * Checks data-annotation attributes on one object, or on each item of a collection.
 */
using System.Collections;
using System.ComponentModel.DataAnnotations;

namespace DORDEBEX_Core.Utilities
{
    public static class ModelValidate
    {
        /// <summary>
        /// 校验对象（或列表中每一项）的特性
        /// </summary>
        public static (bool, string, object) ValidateModelData(object data)
        {
            if (data == null) return (false, "参数不能为空", data);
            // Only top-level items are checked; the validator does not recurse into nested objects
            // or lists.
            foreach (object item in data is IEnumerable list ? list.Cast<object>() : new[] { data })
            {
                List<ValidationResult> results = new List<ValidationResult>();
                // Passing true checks every attribute, such as Range, and not only Required; the
                // first failure stops the loop and its first message is returned.
                if (!Validator.TryValidateObject(item, new ValidationContext(item), results, true))
                    return (false, results[0].ErrorMessage, data);
            }
            return (true, "成功", data);
        }
    }
}
