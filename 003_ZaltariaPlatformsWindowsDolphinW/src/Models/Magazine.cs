/*
 * Holds one magazine record, built either from single values or from a CliMagazine plus separately
 * supplied issue and metadata lists. Equality is by value: the == and != operators defer to
 * Equals, which compares the scalar fields and both lists element by element. GetHashCode hashes
 * the same members, so equal magazines hash alike, and Handle takes part in neither.
 */
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models
{
    [ExcludeFromCodeCoverage]
    public class Magazine
    {
        public Magazine(string id, string name, string language, string contentProviderId, string userId, bool isSubscribed, bool canUnsubscribe, List<MetaNvp> metaNvpList, List<Issue> issues, Handle handle)
        {
            Id = id;
            Name = name;
            Language = language;
            ContentProviderId = contentProviderId;
            UserId = userId;
            IsSubscribed = isSubscribed;
            CanUnsubscribe = canUnsubscribe;
            MetaNvpList = metaNvpList;
            Issues = issues;
            Handle = handle;
        }

        /// <summary>
        /// Copies the scalar fields from cliMagazine and stores the two lists as given, while
        /// Handle is wrapped in a new Handle around cliMagazine.handle.
        /// </summary>
        public Magazine(CliMagazine cliMagazine, List<Issue> issues, List<MetaNvp> metaNvpList)
        {
            Id = cliMagazine.id;
            Name = cliMagazine.name;
            Language = cliMagazine.language;
            ContentProviderId = cliMagazine.contentProviderId;
            UserId = cliMagazine.userId;
            IsSubscribed = cliMagazine.isSubscribed;
            CanUnsubscribe = cliMagazine.canUnsubscribe;

            MetaNvpList = metaNvpList;
            Issues = issues;

            Handle = new Handle(cliMagazine.handle);
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Language { get; set; }
        public string ContentProviderId { get; set; }
        public string UserId { get; set; }
        public bool IsSubscribed { get; set; }
        public bool CanUnsubscribe { get; set; }
        public List<MetaNvp> MetaNvpList { get; set; }
        public List<Issue> Issues { get; set; }
        public Handle Handle { get; set; }

        public override string ToString() => $"Magazine(name={Name}, isSubscribed={IsSubscribed})";

        public static bool operator ==(Magazine a, Magazine b)
        {
            // Covers the same instance and also the case where both arguments are null.
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // The casts to object keep these null checks from calling this operator again.
            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(Magazine a, Magazine b) => !(a == b);

        /// <summary>
        /// SequenceEqual compares the lists in order, so the same items in another order make two
        /// magazines unequal; each element is compared with its own Equals.
        /// </summary>
        public override bool Equals(object obj)
            => obj is Magazine magazine &&
               Id == magazine.Id &&
               Name == magazine.Name &&
               Language == magazine.Language &&
               ContentProviderId == magazine.ContentProviderId &&
               UserId == magazine.UserId &&
               IsSubscribed == magazine.IsSubscribed &&
               CanUnsubscribe == magazine.CanUnsubscribe &&
               MetaNvpList.SequenceEqual(magazine.MetaNvpList) &&
               Issues.SequenceEqual(magazine.Issues);

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            // Elements are added in list order, matching the ordered comparison in Equals.
            MetaNvpList.ForEach(metaNvp => hashCode.Add(metaNvp));
            Issues.ForEach(issue => hashCode.Add(issue));

            // The list hash is folded in as one extra value next to the seven scalar fields.
            return HashCode.Combine(Id, Name, Language, ContentProviderId, UserId, IsSubscribed, CanUnsubscribe, hashCode.ToHashCode());
        }
    }
}
