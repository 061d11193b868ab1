/*
 * Describes one node of a category tree: a name, a filter string, optional render-info name/value
 * entries and optional child categories. Most static helpers classify a category by looking up a
 * fixed render-info name and comparing its value with a fixed expected string, both obtained from
 * StringDecryptor.Decrypt on each call. A missing category, render-info list or entry gives null
 * from the lookups and false from the checks. HasSubCategories is the exception, since it reads
 * Childs directly.
 */
using System.Collections.Generic;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models
{
    /// <summary>
    /// Category
    /// </summary>
    public class Category
    {
        private string _name;

        private string _filter;

        /// <summary>
        /// Null means the category has no render info; lookups then return null and the checks
        /// return false.
        /// </summary>
        private List<RenderInfo>? _renderInfo;

        /// <summary>
        /// HasSubCategories treats a null child list and an empty one alike, as having no
        /// sub-categories.
        /// </summary>
        private List<Category>? _childs;

        public Category(string name, string filter, List<RenderInfo>? renderInfo, List<Category>? childs)
        {
            _name = name;
            _filter = filter;
            _renderInfo = renderInfo;
            _childs = childs;
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                _filter = value;
            }
        }

        public List<RenderInfo>? RenderInfo
        {
            get
            {
                return _renderInfo;
            }
            set
            {
                _renderInfo = value;
            }
        }

        public List<Category>? Childs
        {
            get
            {
                return _childs;
            }
            set
            {
                _childs = value;
            }
        }

        /// <summary>
        /// Scans the list in order and returns the value of the first entry whose name matches by
        /// ordinal, case-sensitive string.Equals, so later duplicates are never seen. A null
        /// category, a null list or no match all give null.
        /// </summary>
        private static string? GetRenderInfoValue(Category category, string name)
        {
            if (category == null || category.RenderInfo == null)
            {
                return null;
            }
            foreach (RenderInfo renderInfo in category.RenderInfo)
            {
                if (string.Equals(renderInfo.Name, name))
                {
                    return renderInfo.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Accepts a null category and returns null for it; a found value is returned exactly as
        /// stored.
        /// </summary>
        public static string? GetDynamicMenuId(Category? category)
        {
            return GetRenderInfoValue(category, StringDecryptor.Decrypt(-201169437));
        }

        public static string? GetDynamicBackId(Category category)
        {
            return GetRenderInfoValue(category, StringDecryptor.Decrypt(-201169511));
        }

        /// <summary>
        /// A missing entry gives false. A present entry gives true only when its value equals
        /// expectedValue ordinally, so a value that differs only in letter case gives false.
        /// </summary>
        private static bool HasRenderInfoValue(Category category, string name, string expectedValue)
        {
            string? text = GetRenderInfoValue(category, name);
            if (text == null)
            {
                return false;
            }
            return string.Equals(text, expectedValue);
        }

        /// <summary>
        /// IsBookResult and IsMagazineResult read the same render-info entry and differ only in the
        /// expected value; IsSearchResult and IsBrowseResult share another entry in the same way.
        /// </summary>
        public static bool IsBookResult(Category category)
        {
            return HasRenderInfoValue(category, StringDecryptor.Decrypt(-201169487), StringDecryptor.Decrypt(-201169496));
        }

        public static bool IsMagazineResult(Category category)
        {
            return HasRenderInfoValue(category, StringDecryptor.Decrypt(-201169487), StringDecryptor.Decrypt(-201169584));
        }

        /// <summary>
        /// This check and those for default search, dynamic, dynamic browse, dynamic label, both
        /// bookshelves, wishlist and OAuth2 login each read their own entry but compare it with the
        /// same expected value.
        /// </summary>
        public static bool IsMagazineAutoSubscribe(Category category)
        {
            return HasRenderInfoValue(category, StringDecryptor.Decrypt(-201169576), StringDecryptor.Decrypt(-201169546));
        }

        public static bool IsSearchResult(Category category)
        {
            return HasRenderInfoValue(category, StringDecryptor.Decrypt(-201169538), StringDecryptor.Decrypt(-201169557));
        }

        public static bool IsBrowseResult(Category category)
        {
            return HasRenderInfoValue(category, StringDecryptor.Decrypt(-201169538), StringDecryptor.Decrypt(-201169633));
        }

        public static bool IsDefaultSearchCategory(Category category)
        {
            return HasRenderInfoValue(category, StringDecryptor.Decrypt(-201169608), StringDecryptor.Decrypt(-201169546));
        }

        public static bool IsDynamic(Category category)
        {
            return HasRenderInfoValue(category, StringDecryptor.Decrypt(-201169617), StringDecryptor.Decrypt(-201169546));
        }

        public static bool IsDynamicBrowse(Category category)
        {
            return HasRenderInfoValue(category, StringDecryptor.Decrypt(-201169728), StringDecryptor.Decrypt(-201169546));
        }

        public static bool IsDynamicLabel(Category category)
        {
            return HasRenderInfoValue(category, StringDecryptor.Decrypt(-201169670), StringDecryptor.Decrypt(-201169546));
        }

        /// <summary>
        /// Unlike the other helpers, this one reads category.Childs with no null check, so category
        /// must be non-null; a null or empty child list gives false.
        /// </summary>
        public static bool HasSubCategories(Category category)
        {
            return category.Childs != null && category.Childs.Count > 0;
        }

        public static bool IsUserBookshelf(Category category)
        {
            return HasRenderInfoValue(category, StringDecryptor.Decrypt(-201169771), StringDecryptor.Decrypt(-201169546));
        }

        public static bool IsLibraryBookshelf(Category category)
        {
            return HasRenderInfoValue(category, StringDecryptor.Decrypt(-201169787), StringDecryptor.Decrypt(-201169546));
        }

        public static bool IsWishlist(Category category)
        {
            return HasRenderInfoValue(category, StringDecryptor.Decrypt(-201169731), StringDecryptor.Decrypt(-201169546));
        }

        /// <summary>
        /// Only the presence of the entry counts: any value, even an empty string, makes this true.
        /// </summary>
        public static bool HasAdvancedFilter(Category category)
        {
            return GetRenderInfoValue(category, StringDecryptor.Decrypt(-201169838)) != null;
        }

        public static bool IsOAuth2Login(Category category)
        {
            return category != null && HasRenderInfoValue(category, StringDecryptor.Decrypt(-201169847), StringDecryptor.Decrypt(-201169546));
        }
    }
}
