/*
 * Entity Framework store model convention that rewrites each table name and column name to upper
 * case using the invariant culture, leaving CLR names unchanged.
 */
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace DRALAVO.Mims.Common.Model
{
    public class UpperCaseConvention : IStoreModelConvention<EntitySet>, IStoreModelConvention<EdmProperty>
    {
        public void Apply(
            EntitySet item,
            DbModel model)
        {
            item.Table = MakeUpperCase(item.Table);
        }

        public void Apply(
            EdmProperty item,
            DbModel model)
        {
            item.Name = MakeUpperCase(item.Name);
        }

        protected virtual string MakeUpperCase(
            string s)
        {
            // For example, MimsBrokers becomes MIMSBROKERS; a null name throws
            // NullReferenceException.
            return s.ToUpperInvariant();
        }
    }
}
