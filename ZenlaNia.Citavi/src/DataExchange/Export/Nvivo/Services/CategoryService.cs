/*
 * Turns a project's categories into exported item records plus the role records that link them,
 * and serializes a category layout to XML for storage. CreateAllCategoriesAsync first builds two
 * fixed folders: a "No Categories" folder and one named after the project. It then builds one
 * folder per category. All items and all roles go into two lists, and each list is written as one
 * batch at the end. Roles carry the structure: type 0 links under the given root folder, type 1
 * links a category to its parent, type 15 self-links, and type 2 roles carry an ordering tag
 * packed by GetTagOfCategory. CreateCategoryLayoutAsync stands apart: it runs
 * SerializeCategoryLayout and stores the XML as one category record.
 */
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models;
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Repositories;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Services
{
    /// <summary>
    /// Keeps no per-call state besides the three repositories; each call hands its project key on
    /// to them.
    /// </summary>
    public class CategoryService : ICategoryService
    {
        private readonly IRepository<Item> _itemRepository;
        private readonly IRepository<Role> _roleRepository;
        private readonly IRepository<Models.Category> _categoryRepository;

        /// <summary>
        /// Depth goes into the bits above this shift, so order ids below 65536 (2^16) fit
        /// underneath without touching it.
        /// </summary>
        private const int DEPTH_BITSHIFT = 16;

        /// <summary>
        /// Written as CreatedBy and ModifiedBy on every item this class creates.
        /// </summary>
        private const string OWNER_ITEM_ID = "CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD";
        /// <summary>
        /// Fixed Id of the "No Categories" folder, so every export gives that folder the same Guid.
        /// </summary>
        private const string NO_CATEGORIES_ID = "8edc8046-9961-4dda-af9e-3de7ecdc9334";

        /// <summary>
        /// Zero-based positions in SELECT_CATEGORY_COLUMNS: 1 is Item.TypeId, 7 is Role.Item1_Id
        /// and 11 is ExtendedItem.Properties. COLUMN_CATEGORYLAYOUT instead indexes
        /// CATEGORY_COLUMNS, where position 1 is Layout.
        /// </summary>
        private const int COLUMN_TYPE_ID = 1;
        private const int COLUMN_NAME = 2;
        private const int COLUMN_DESCRIPTION = 3;
        private const int COLUMN_CREATED_DATE = 4;
        private const int COLUMN_MODIFIED_DATE = 5;
        private const int COLUMN_SYSTEM = 6;
        private const int COLUMN_OWNER = 7;
        private const int COLUMN_CREATED_BY = 8;
        private const int COLUMN_MODIFIED_BY = 9;
        private const int COLUMN_INHERITPERMISSIONS = 10;
        private const int COLUMN_EXTENDEDITEM_PROPERTIES = 11;
        private const int COLUMN_CATEGORYLAYOUT = 1;

        private const string PARAM_TYPE_ID = "@typeId";
        private const string PARAM_NAME = "@name";
        private const string PARAM_DESCRIPTION = "@description";
        private const string PARAM_SYSTEM = "@system";
        private const string PARAM_READONLY = "@readOnly";

        #region Table/Column/Param Names

        private const string ITEM_COLUMNS = "Id, TypeId, Name, Description, CreatedDate, ModifiedDate, System, ReadOnly, CreatedBy, ModifiedBy";
        /// <summary>
        /// Ten placeholders matched by position to the ten names in ITEM_COLUMNS, so adding a
        /// column means adding its parameter at the same place in both strings.
        /// </summary>
        private const string INSERT_ITEM_PARAMS =
            "(@id, " +
             PARAM_TYPE_ID + ", " +
             PARAM_NAME + ", " +
             PARAM_DESCRIPTION + ", " +
             "@createdDate, " +
             "@modifiedDate, " +
             PARAM_SYSTEM + ", " +
             PARAM_READONLY + ", " +
             "@createdBy" + ", " +
             "@modifiedBy" + ")";

        private const string ROLE_COLUMNS = "Item1_Id, TypeId, Item2_Id";

        private const string PARAM_ITEM1_ID = "@item1_Id";

        private const string PARAM_ITEM2_ID = "@item2_Id";

        private const string INSERT_ROLE_PARAMS =
            "(" +
                PARAM_ITEM1_ID + ", " +
                PARAM_TYPE_ID + ", " +
                PARAM_ITEM2_ID + ")";

        private const string CATEGORY_COLUMNS = "Item_Id, Layout";
        private const string INSERT_CATEGORY_PARAMS = "(@item_id, @layout)";

        private const string PARAM_CATEGORY_ITEM_ID = "@item_id";

        private const string PARAM_CATEGORY_LAYOUT = "@layout";

        private const string SELECT_CATEGORY_COLUMNS = "Item.Id, Item.TypeId, Item.Name, Item.Description, Item.CreatedDate, Item.ModifiedDate, Item.System, Role.Item1_Id, Item.CreatedBy, Item.ModifiedBy, Item.InheritPermissions, ExtendedItem.Properties";

        private const string EXTENDED_ITEM_COLUMNS = "Item_Id, Properties";
        private const string INSERT_EXTENDED_ITEM_PARAMS = "(@item_Id, @properties)";

        private const string PARAM_ITEM_ID = "@item_Id";

        private const string PARAM_PROPERTIES = "@properties";

        #endregion Table/Column/Param Names

        public CategoryService(
            IRepository<Item> itemRepository, 
                IRepository<Role> roleRepository, 
                    IRepository<Models.Category> categoryRepository)
        {
            _itemRepository = itemRepository;
            _roleRepository = roleRepository;

            _categoryRepository = categoryRepository;
        }

        /// <summary>
        /// Returns null for a null collection and writes nothing. Otherwise it returns every item
        /// it wrote, with the two fixed folders first and the categories after them in
        /// Classification order. Nothing reaches the repositories until all items and roles are
        /// built, so an exception while building (for example, a null project) leaves storage
        /// untouched.
        /// </summary>
        public async Task<List<Item>> CreateAllCategoriesAsync(ProjectAllCategoriesCollection categories, Guid garvetroFolderId, Project project)
        {
            if (categories is null)
            {
                return null;
            }

            var itemCategoryList = new List<Item>();
            var itemRoleList = new List<Role>();

            // First fixed folder; its self-referencing type 2 role gets Tag 0, while the project
            // folder's gets Tag 1.
            var noCategoryFolder = new Item()
            {
                Id = new Guid(NO_CATEGORIES_ID),
                TypeId = 16,
                Name = "No Categories",
                Description = string.Empty,
                CreatedDate = DateTime.UtcNow,
                ModifiedDate = DateTime.UtcNow,
                CreatedBy = new Guid(OWNER_ITEM_ID),
                ModifiedBy = new Guid(OWNER_ITEM_ID),
                InheritPermissions = true,
                Aggregate = false
            };

            itemCategoryList.Add(noCategoryFolder);

            itemRoleList.AddRange(new List<Role>()
            {
                new Role()
                {
                    // The type 0 link from garvetroFolderId places the folder under the export's
                    // root folder.
                    Item1_Id = garvetroFolderId,
                    TypeId = 0,
                    Item2_Id = noCategoryFolder.Id
                },
                new Role()
                {
                    Item1_Id = noCategoryFolder.Id,
                    TypeId = 15,
                    Item2_Id = noCategoryFolder.Id
                },
                new Role()
                {
                    Item1_Id = noCategoryFolder.Id,
                    TypeId = 2,
                    Item2_Id = noCategoryFolder.Id,
                    Tag = 0
                }
            });

            // Second fixed folder, with its Id derived from the project key; every top-level
            // category's type 1 role and every category's type 2 ordering role hang off it.
            var noProjectFolder = new Item()
            {
                Id = project.Key.ToGuid(),
                TypeId = 16,
                Name = project.Name,
                Description = string.Empty,
                CreatedDate = DateTime.UtcNow,
                ModifiedDate = DateTime.UtcNow,
                CreatedBy = new Guid(OWNER_ITEM_ID),
                ModifiedBy = new Guid(OWNER_ITEM_ID),
                InheritPermissions = true,
                Aggregate = false
            };

            itemCategoryList.Add(noProjectFolder);

            itemRoleList.AddRange(new List<Role>()
            {
                new Role()
                {
                    Item1_Id = garvetroFolderId,
                    TypeId = 0,
                    Item2_Id = noProjectFolder.Id
                },
                new Role()
                {
                    Item1_Id = noProjectFolder.Id,
                    TypeId = 15,
                    Item2_Id = noProjectFolder.Id
                },
                new Role()
                {
                    Item1_Id = noProjectFolder.Id,
                    TypeId = 2,
                    Item2_Id = noProjectFolder.Id,
                    Tag = 1
                }
            });

            // orderId counts top-level categories across the whole loop. childOrderIds keeps a
            // separate counter per parent Id, so siblings under each parent are numbered 0, 1, 2
            // on their own.
            var orderId = 0;
            var childOrderIds = new Dictionary<Guid, int>();

            // Classification order decides the order ids, because siblings are numbered in the
            // order they appear here. Parents need not come before their children, since roles
            // refer only to Ids.
            foreach (var category in categories.OrderBy(c => c.Classification))
            {
                // Example: Classification "1.2" and Name "Methods" give "1.2 Methods".
                string categoryName = $"{category.Classification} {category.Name}";

                var categoryFolder = new Item()
                {
                    Id = category.Id,
                    TypeId = 16,
                    Name = categoryName,
                    Description = string.Empty,
                    CreatedDate = DateTime.UtcNow,
                    ModifiedDate = DateTime.UtcNow,
                    CreatedBy = new Guid(OWNER_ITEM_ID),
                    ModifiedBy = new Guid(OWNER_ITEM_ID),
                    InheritPermissions = true,
                    Aggregate = false
                };

                itemCategoryList.Add(categoryFolder);

                var roleSet = new List<Role>();

                if (category.ParentCategory is null)
                {
                    // Top-level category to project
                    roleSet.Add(new Role()
                    {
                        Item1_Id = noProjectFolder.Id,
                        TypeId = 1,
                        Item2_Id = category.Id,
                    });

                    // The post-increment hands out the current count and then advances it. The
                    // first top-level category at Level 0 gets depth 1 and order 0, so its tag is
                    // 65536.
                    roleSet.Add(new Role()
                    {
                        Item1_Id = noProjectFolder.Id,
                        TypeId = 2,
                        Item2_Id = category.Id,
                        Tag = GetTagOfCategory((category.Level+1), orderId++)
                    });
                }
                else
                {
                    // Regular category to upper category
                    childOrderIds.TryGetValue(category.ParentCategory.Id, out var childOrderId);
                    // TryGetValue leaves childOrderId at 0 for a parent not seen yet, so the first
                    // child gets 0 and the stored count becomes 1. The next sibling then reads 1
                    // and stores 2.
                    childOrderIds[category.ParentCategory.Id] = childOrderId + 1;
                    roleSet.Add(new Role()
                    {
                        Item1_Id = category.ParentCategory.Id,
                        TypeId = 1,
                        Item2_Id = category.Id,
                    });

                    // This ordering role, like the top-level one, is anchored on the project
                    // folder; only the type 1 role above points at the real parent.
                    roleSet.Add(new Role()
                    {
                        Item1_Id = noProjectFolder.Id,
                        TypeId = 2,
                        Item2_Id = category.Id,
                        Tag = GetTagOfCategory((category.Level+1), childOrderId)
                    });
                }

                // Every category, top-level or not, also gets the type 0 link under the root
                // folder and a type 15 self-link.
                roleSet.AddRange(new List<Role>()
                {
                    new Role()
                    {
                        Item1_Id = garvetroFolderId,
                        TypeId = 0,
                        Item2_Id = category.Id
                    },
                    new Role()
                    {
                        Item1_Id = category.Id,
                        TypeId = 15,
                        Item2_Id = category.Id
                    }
                });

                itemRoleList.AddRange(roleSet);
            }

            // Both batch writes start before either is awaited, so they run concurrently and
            // neither waits for the other; if either fails, awaiting WhenAll throws.
            var batchItems = _itemRepository.CreateRangeAsync(itemCategoryList, project.Key);
            var batchRoles = _roleRepository.CreateRangeAsync(itemRoleList, project.Key);

            await Task.WhenAll(batchItems, batchRoles);

            return itemCategoryList;
        }

        /// <summary>
        /// Shift binds tighter than XOR, so this is (depth &lt;&lt; 16) ^ orderId. Example: depth 2
        /// and orderId 3 give 131072 ^ 3 = 131075. While orderId stays below 65536 the XOR equals a
        /// plain OR; larger values would spill into the depth bits. The method never returns null
        /// despite its nullable type.
        /// </summary>
        public int? GetTagOfCategory(int depth, int orderId)
        {
            return depth << DEPTH_BITSHIFT ^ orderId;
        }


        #region XML Constants

        private const string XML_NAMESPACE = "http://qsr.com.au/XMLSchema.xsd";

        //CategoryLayout

        private const string XML_ELEMENT_TAG_CATEGORY_LAYOUT = "CategoryLayout";

        private const string XML_ELEMENT_TAG_ROW = "Row";

        private const string XML_ELEMENT_TAG_COLUMN = "Column";

        private const string XML_ELEMENT_TAG_SORTED_COLUMN = "SortedColumn";

        #region Attribute

        private const string XML_ATTRIBUTE_TAG_GUID = "Guid";

        private const string XML_ATTRIBUTE_TAG_ID = "Id";

        private const string XML_ATTRIBUTE_TAG_ORDER_ID = "OrderId";

        private const string XML_ATTRIBUTE_TAG_HIDDEN = "Hidden";

        private const string XML_ATTRIBUTE_TAG_SIZE = "Size";

        #endregion Attribute

        private const string XML_ATTRIBUTE_TAG_ASCENDING = "Ascending";

        private const string XML_ELEMENT_TAG_RECORD_HEADER_WIDTH = "RecordHeaderWidth";

        private const string XML_ELEMENT_TAG_SHOW_ROW_IDS = "ShowRowIDs";

        private const string XML_ELEMENT_TAG_SHOW_COLUMN_IDS = "ShowColumnIDs";

        private const string XML_ELEMENT_TAG_TRANSPOSED = "Transposed";

        private const string XML_ELEMENT_TAG_NAMESOURCE = "NameSource";

        private const string XML_ELEMENT_TAG_FILTER = "Filter";

        private const string XML_ELEMENT_ROWS_USER_ORDERED = "RowsUserOrdered";

        private const string XML_ELEMENT_COLUMNS_USER_ORDERED = "ColumnsUserOrdered";

        private const string XML_ELEMENT_TAG_PROPERTIES = "Properties";

        private const string XML_ELEMENT_TAG_PROPERTY = "Property";

        private const string XML_ATTRIBUTE_TAG_KEY = "Key";

        private const string XML_ATTRIBUTE_TAG_VALUE = "Value";

        private const string KEY_ENDNOTE_REFERENCE_TYPE = "EndNoteReferenceType";

        #endregion XML Constants

        /// <summary>
        /// Writes all rows, then all columns, then the sort and display settings, inside one
        /// CategoryLayout root in the qsr namespace. A null layout or a null row or column list
        /// throws before any text is returned.
        /// </summary>
        internal static string SerializeCategoryLayout(CategoryLayout aLayout)
        {
            var stringBuilder = new StringBuilder();

            var writer = XmlWriter.Create(stringBuilder);
            {
                writer.WriteStartElement(XML_ELEMENT_TAG_CATEGORY_LAYOUT, XML_NAMESPACE);

                foreach (CategoryLayoutRow row in aLayout.ListRows)
                {
                    writer.WriteStartElement(XML_ELEMENT_TAG_ROW, XML_NAMESPACE);

                    writer.WriteAttributeString(XML_ATTRIBUTE_TAG_GUID, row.Identifier.ToString());

                    writer.WriteAttributeString(XML_ATTRIBUTE_TAG_ID, row.Id.ToString());

                    writer.WriteAttributeString(XML_ATTRIBUTE_TAG_ORDER_ID, row.OrderId.ToString());

                    // The ternary gives lowercase "true"/"false", whereas bool.ToString() would
                    // give "True"/"False".
                    writer.WriteAttributeString(XML_ATTRIBUTE_TAG_HIDDEN, row.Hidden ? "true" : "false");

                    writer.WriteAttributeString(XML_ATTRIBUTE_TAG_SIZE, row.Size.ToString());

                    writer.WriteEndElement();
                }

                foreach (CategoryLayoutColumn column in aLayout.ListColumns)
                {
                    writer.WriteStartElement(XML_ELEMENT_TAG_COLUMN, XML_NAMESPACE);

                    writer.WriteAttributeString(XML_ATTRIBUTE_TAG_GUID, column.Identifier.ToString());

                    writer.WriteAttributeString(XML_ATTRIBUTE_TAG_ID, column.Id.ToString());

                    writer.WriteAttributeString(XML_ATTRIBUTE_TAG_ORDER_ID, column.OrderId.ToString());

                    writer.WriteAttributeString(XML_ATTRIBUTE_TAG_HIDDEN, column.Hidden ? "true" : "false");

                    writer.WriteAttributeString(XML_ATTRIBUTE_TAG_SIZE, column.Size.ToString());

                    writer.WriteEndElement();
                }

                // The sort direction goes in an attribute, and the sorted column index is the
                // element's text.
                writer.WriteStartElement(XML_ELEMENT_TAG_SORTED_COLUMN, XML_NAMESPACE);

                writer.WriteAttributeString(XML_ATTRIBUTE_TAG_ASCENDING, aLayout.IsAscending ? "true" : "false");

                // XmlConvert writes numbers and booleans in culture-invariant form, so this part
                // of the XML does not depend on the thread culture.
                writer.WriteString(XmlConvert.ToString(aLayout.SortedColumnIndex));

                writer.WriteEndElement();

                writer.WriteElementString(XML_ELEMENT_TAG_RECORD_HEADER_WIDTH, XmlConvert.ToString(aLayout.RecordHeaderWidth));

                writer.WriteElementString(XML_ELEMENT_TAG_SHOW_ROW_IDS, XmlConvert.ToString(aLayout.ShowRowIDs));

                writer.WriteElementString(XML_ELEMENT_TAG_SHOW_COLUMN_IDS, XmlConvert.ToString(aLayout.ShowColumnIDs));

                writer.WriteElementString(XML_ELEMENT_TAG_TRANSPOSED, XmlConvert.ToString(aLayout.Transposed));

                writer.WriteElementString(XML_ELEMENT_TAG_NAMESOURCE, aLayout.NameSource.ToString());

                writer.WriteElementString(XML_ELEMENT_ROWS_USER_ORDERED, XmlConvert.ToString(aLayout.RowsUserOrdered));

                writer.WriteElementString(XML_ELEMENT_COLUMNS_USER_ORDERED, XmlConvert.ToString(aLayout.ColumnsUserOrdered));

                // Closes the CategoryLayout root.
                writer.WriteEndElement();

                // Close flushes the writer's buffer into the StringBuilder; reading the builder
                // before this could return truncated XML.
                writer.Close();
            }
            
            return stringBuilder.ToString();
        }

        #region AddIn Constants

        /// <summary>
        /// Literal layout with no rows, no columns and no sort element, holding only the display
        /// defaults.
        /// </summary>
        private const string EMPTY_CATEGORY_LAYOUT =
            "<?xml version=\"1.0\" encoding=\"utf-16\"?>" +
            "<CategoryLayout xmlns=\"http://qsr.com.au/XMLSchema.xsd\">" +
                "<RecordHeaderWidth>100</RecordHeaderWidth>" +
                "<ShowRowIDs>true</ShowRowIDs>" +
                "<ShowColumnIDs>true</ShowColumnIDs>" +
                "<Transposed>false</Transposed>" +
                "<NameSource>1</NameSource>" +
            "</CategoryLayout>";

        #endregion AddIn Constants

        /// <summary>
        /// Serializes first, then stores one category record whose Item_Id is the given folder Id
        /// and whose Layout is the XML text.
        /// </summary>
        public async Task CreateCategoryLayoutAsync(
            Guid referenceFileClassificationFolderId,
            CategoryLayout categoryLayout,
            string projectKey)
        {
            var category = new Models.Category
            {
                Item_Id = referenceFileClassificationFolderId,
                Layout = SerializeCategoryLayout(categoryLayout)
            };

            await _categoryRepository.CreateAsync(category, projectKey);
        }
    }
}
