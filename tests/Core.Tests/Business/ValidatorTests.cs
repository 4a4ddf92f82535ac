using System;
using System.Linq;
using Core.Attributes.Validators;
using Core.Business;
using Core.Business.Entities.ERP.Configs;
using Core.Exceptions;
using Xunit;

namespace Core.Tests.Business
{
    /// <summary>
    /// The validator attributes of an entity, checked before it is written, and the message each broken rule
    /// shows through Const.Data.
    /// </summary>
    public class ValidatorTests
    {
        private static string Text(ValidatorException error)
        {
            return string.Format(Const.Data[error.Code].Value, error.Args);
        }

        [Fact]
        public void Entity_WithAMissingTooLongOrZeroField_FailsNamingTheFieldAndRule_AndIsNotWritten()
        {
            var size = new Size { Code = new string('X', 51), Name = " ", SizeTypeId = 0, Stt = 1 };

            var errors = EntityValidator.GetErrors(size);

            Assert.Equal(new[] { "Code ValidatorLength", "Name ValidatorRequire", "SizeTypeId ValidatorDenyValue0" },
                errors.Select(e => e.PropertyName + " " + e.Rule));
            Assert.Equal(new[] { "Size Code phải nhỏ hơn 50 ký tự", "Size Name is required", "Vui lòng chọn Size Type" },
                errors.Select(Text));

            var db = new DataBaseStandIn();
            var error = Assert.Throws<ValidatorException>(() => size.InService(db).Update());
            Assert.Equal("Code", error.PropertyName);
            Assert.Empty(db.Commands);

            Assert.Empty(EntityValidator.GetErrors(new Size { Code = new string('X', 50), Name = "M", SizeTypeId = 2, Stt = 1 }));
        }
    }
}
