/*
 * Holds one content provider's identity, login state and root categories, built from plain values
 * or from a CliContentProvider record plus a separately built category list. Equality is by value:
 * == defers to Equals, which compares every property and the Root categories in order, and
 * GetHashCode folds the same data so equal providers hash alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models {
    public class ContentProvider {
        public ContentProvider(string id, string name, bool defaultEnabled, LoginStatus loginStatus, string cachedUsername, List<Category> root, int type) {
            Id = id;
            Name = name;
            DefaultEnabled = defaultEnabled;
            LoginStatus = loginStatus;
            CachedUsername = cachedUsername;
            Root = root;
            Type = type;
        }
        public ContentProvider(CliContentProvider cliContentProvider, List<Category> root) {
            Id = cliContentProvider.id;
            Name = cliContentProvider.name;
            DefaultEnabled = cliContentProvider.defaultEnabled;
            // The raw login status from the record is cast straight to the LoginStatus enum.
            LoginStatus = (LoginStatus)cliContentProvider.loginStatus;
            CachedUsername = cliContentProvider.cachedUsername;
            Root = root;
            Type = cliContentProvider.type;
        }
        public string Id { get; set; }
        public string Name { get; set; }
        public bool DefaultEnabled { get; set; }
        public LoginStatus LoginStatus { get; set; }
        public string CachedUsername { get; set; }
        public List<Category> Root { get; set; }
        public int Type { get; set; }
        public override string ToString() {
            string cachedUsername = string.Empty;
            // The cached username part is added only when one is set; null and empty both leave it
            // out.
            if (!string.IsNullOrEmpty(CachedUsername)) {
                cachedUsername = "Cached Username: " + CachedUsername;
            }
            return $"Name: {Name}, Login Status: {LoginStatus}{cachedUsername}";
        }

        public static bool operator ==(ContentProvider a, ContentProvider b) {
            // Checking references first makes the same instance, or two nulls, equal without
            // calling Equals.
            if (ReferenceEquals(a, b)) {
                return true;
            }
            if (a is null || b is null) {
                return false;
            }
            return a.Equals(b);
        }

        public static bool operator !=(ContentProvider a, ContentProvider b) {
            return !(a == b);
        }

        public override bool Equals(object? obj) {
            // Root must be non-null on both sides, since SequenceEqual is called on it; lists
            // holding the same categories in a different order are unequal.
            if (!(obj is ContentProvider o)) {
                return false;
            }
            return Id == o.Id &&
                    Name == o.Name &&
                    DefaultEnabled == o.DefaultEnabled &&
                    LoginStatus == o.LoginStatus &&
                    CachedUsername == o.CachedUsername &&
                    Root.SequenceEqual(o.Root) &&
                    Type == o.Type;
        }

        public override int GetHashCode() {
            HashCode hashCode = default;

            // Root elements are folded into their own HashCode in list order, matching the ordered
            // comparison in Equals, and that result is combined with the other properties.
            Root.ForEach(x => hashCode.Add(x));

            return HashCode.Combine(Id, Name, DefaultEnabled, LoginStatus, CachedUsername, Type, hashCode.ToHashCode());
        }
    }
}
