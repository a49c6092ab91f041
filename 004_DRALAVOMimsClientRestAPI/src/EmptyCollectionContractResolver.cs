/*
 * Makes Json.NET skip any property whose current value is an empty collection by wrapping each
 * property's ShouldSerialize predicate as the contract is built; properties that hold null or a
 * non-empty collection keep their usual behaviour.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections;
using System.Reflection;

namespace DRALAVO.Mims.Client.RestAPI
{
    internal class EmptyCollectionContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);

            // The old predicate is copied into a local first, because a lambda that called
            // property.ShouldSerialize directly would call itself once it was assigned.
            var shouldSerialize = property.ShouldSerialize;

            property.ShouldSerialize = obj => (shouldSerialize == null || shouldSerialize(obj)) && !IsEmptyCollection(property, obj);

            return property;
        }

        private bool IsEmptyCollection(JsonProperty property, object target)
        {
            var value = property.ValueProvider.GetValue(target);

            var collection = value as ICollection;
            if (collection != null && collection.Count == 0)
                return true;

            // A string passes this check but has no Count property, so it is never treated as
            // empty here; a null value also ends as false below.
            if (!typeof(IEnumerable).IsAssignableFrom(property.PropertyType))
                return false;

            PropertyInfo countProperty = property.PropertyType.GetProperty("Count");
            if (countProperty == null)
                return false;

            return value != null && (int)countProperty.GetValue(value, null) == 0;
        }
    }
}
