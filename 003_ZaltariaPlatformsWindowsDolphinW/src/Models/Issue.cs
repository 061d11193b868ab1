/*
 * Holds one issue of a publication: its identity, edition and date, local availability, a list of
 * locations, a list of name-value metadata and a handle. It is built from plain values or from a
 * CliIssue record whose handle is wrapped in a new Handle. Equality is by value over everything
 * except Handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models {
    public class Issue {
        public Issue(string id, string name, string edition, string publicationDate, bool availableLocally, List<Location> locations, List<MetaNvp> metaNvpList, Handle handle) {
            Id = id;
            Name = name;
            Edition = edition;
            PublicationDate = publicationDate;
            AvailableLocally = availableLocally;
            Locations = locations;
            MetaNvpList = metaNvpList;
            Handle = handle;
        }
        public Issue(CliIssue cliIssue, List<Location> locations, List<MetaNvp> metaNvpList) {
            Id = cliIssue.id;
            Name = cliIssue.name;
            Edition = cliIssue.edition;
            PublicationDate = cliIssue.publicationDate;
            AvailableLocally = cliIssue.availableLocally;
            Locations = locations;
            MetaNvpList = metaNvpList;
            Handle = new Handle(cliIssue.handle);
        }
        public string Id { get; set; }
        public string Name { get; set; }
        public string Edition { get; set; }
        public string PublicationDate { get; set; }
        public bool AvailableLocally { get; set; }
        public List<Location> Locations { get; set; }
        public List<MetaNvp> MetaNvpList { get; set; }
        public Handle Handle { get; set; }

        public static bool operator ==(Issue a, Issue b) {
            // The same instance, or two nulls, counts as equal; a single null does not.
            if (ReferenceEquals(a, b)) {
                return true;
            }
            if (a is null || b is null) {
                return false;
            }
            return a.Equals(b);
        }

        public static bool operator !=(Issue a, Issue b) {
            return !(a == b);
        }

        public override bool Equals(object? obj) {
            if (!(obj is Issue o)) {
                return false;
            }
            // Handle is left out of the comparison, so two issues differing only in handle are
            // equal; both lists must be non-null and are compared element by element in order.
            return Id == o.Id &&
                    Name == o.Name &&
                    Edition == o.Edition &&
                    PublicationDate == o.PublicationDate &&
                    AvailableLocally == o.AvailableLocally &&
                    Locations.SequenceEqual(o.Locations) &&
                    MetaNvpList.SequenceEqual(o.MetaNvpList);
        }

        public override int GetHashCode() {
            HashCode hashCode = default;

            // Both lists are folded into one HashCode in order, locations first, and Handle is
            // left out as in Equals, so equal issues get the same hash.
            Locations.ForEach(x => hashCode.Add(x));
            MetaNvpList.ForEach(x => hashCode.Add(x));

            return HashCode.Combine(Id, Name, Edition, PublicationDate, AvailableLocally, hashCode.ToHashCode());
        }
    }
}
