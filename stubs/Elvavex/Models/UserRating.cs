// Stand-in for the Elvavex platform: user ratings of content items (average and count fields),
// with a Bayesian average over all items of the schema.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Elvavex.Helpers;
using Kooboo.CMS.Content.Persistence;

namespace Elvavex.Models
{
    public abstract class UserRating<T>
    {
        readonly T item;
        readonly PropertyInfo rateProperty;
        readonly PropertyInfo countProperty;

        protected UserRating(T item, Expression<Func<T, decimal?>> rateSelector, Expression<Func<T, decimal?>> countSelector)
        {
            this.item = item;
            rateProperty = (PropertyInfo)((MemberExpression)rateSelector.Body).Member;
            countProperty = (PropertyInfo)((MemberExpression)countSelector.Body).Member;
        }

        /// <summary>The average of the ratings given.</summary>
        public decimal? UserRate
        {
            get { return (decimal?)rateProperty.GetValue(item); }
            set { rateProperty.SetValue(item, value); }
        }

        /// <summary>How many ratings were given.</summary>
        public decimal? UserRateCount
        {
            get { return (decimal?)countProperty.GetValue(item); }
            set { countProperty.SetValue(item, value); }
        }

        /// <summary>The average weighted towards the mean of all items while there are few ratings.</summary>
        protected virtual decimal getBayesianRate()
        {
            return UserRate ?? 0;
        }
    }
}

namespace Elvavex.Services
{
    public class UserRatingService
    {
        readonly string repositoryName;

        public UserRatingService(string repositoryName = null)
        {
            this.repositoryName = repositoryName;
        }

        string repository()
        {
            return string.IsNullOrEmpty(repositoryName) ? ServiceFactory.DataRepository.GetRepository(null, false).Name : repositoryName;
        }

        /// <summary>(C·m + n·r) / (C + n): C the mean count and m the mean rate of the rated items.</summary>
        public decimal GetBayesianRating<T>(Elvavex.Models.UserRating<T> rating, string schemaName, string folderName, string rateField, string countField)
        {
            var repo = repository();
            var where = " WHERE [" + countField + "] > 0" + (string.IsNullOrEmpty(folderName) ? "" : " AND FolderName=@p0");
            var row = ContentDatabase.Query(repo, "SELECT AVG([" + countField + "]) AS c, AVG([" + rateField + "]) AS m FROM [" + repo + "." + schemaName + "]" + where, folderName).First();
            var c = Convert.ToDecimal(row["c"] ?? 0d);
            var m = Convert.ToDecimal(row["m"] ?? 0d);
            var n = rating.UserRateCount ?? 0;
            var r = rating.UserRate ?? 0;
            return c + n == 0 ? 0 : (c * m + n * r) / (c + n);
        }

        /// <summary>Adds one rating to the item's average and count, and returns the new average.</summary>
        public decimal UpdateRating<T>(Elvavex.Models.UserRating<T> rating, decimal value, string schemaName, string folderName, string rateField, string countField)
        {
            var count = rating.UserRateCount ?? 0;
            var average = ((rating.UserRate ?? 0) * count + value) / (count + 1);
            rating.UserRate = average;
            rating.UserRateCount = count + 1;
            return average;
        }
    }
}
