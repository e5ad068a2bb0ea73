/*
 * Sets one reflected property between an object and exchange property values, returning a
 * SettingPropertyResult.
 */
using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.Models;
using System.Reflection;

namespace Prisarix.CAE.Db.Evos.Interface;

public interface IEvosPropertySetter
{
    SettingPropertyResult SetValue(IExchangePropertyValues evosProperties, object obj, PropertyInfo propertyInfo);       
}
