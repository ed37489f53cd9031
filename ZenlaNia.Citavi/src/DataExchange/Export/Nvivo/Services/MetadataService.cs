/*
 * Writes attribute definitions, attribute values and the links between them through three
 * repositories, each call scoped by a project key. CreateAllAttributesAsync makes one attribute
 * item per ListAttributes entry, using that entry's GUID as the id and linking it to a given
 * folder. The value methods create value items and link each one to an attribute and a source.
 * AssignListAttributeValueToSourcesAsync reads and extends a caller-owned cache from (attribute
 * id, lowercased value) to value id, so equal values are stored once per attribute. Each method
 * collects its rows first, then starts the item, role and extended-item writes together and waits
 * for all of them.
 */
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models;
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Services
{
    public class MetadataService : IMetadataService
    {

        private readonly IRepository<Item> _itemRepository;
        private readonly IRepository<Role> _roleRepository;
        private readonly IRepository<ExtendedItem> _extendedItemRepository;

        /// <summary>
        /// Property XML stored unchanged with every attribute item; it contains no placeholders.
        /// </summary>
        private const string EXTENDED_ATTRIBUTE_PROPERTIES = @"<Properties xmlns=""http://qsr.com.au/XMLSchema.xsd""><Property Key=""DataType"" Value=""0"" /><Property Key=""Length"" Value=""0"" /><Property Key=""EndNoteFieldTypeId"" Value=""-1"" /></Properties>";
        /// <summary>
        /// Property XML for value items, where {0} receives "True" or "False" through
        /// string.Format; "False" gives Value="False". The text has no other braces, so Format
        /// accepts it.
        /// </summary>
        private const string EXTENDED_ATTRIBUTE_VALUE_PROPERTIES = @"<Properties xmlns=""http://qsr.com.au/XMLSchema.xsd""><Property Key=""IsDefault"" Value=""{0}"" /></Properties>";

        /// <summary>
        /// Name of each attribute's default value. A null or empty source value is mapped to this
        /// name, and its lowercased form is a cache key in AssignListAttributeValueToSourcesAsync.
        /// </summary>
        private const string UNASSIGNED = "Unassigned";
        private const string NOTAPPLICABLE = "Not Applicable";

        public MetadataService(IRepository<Item> itemRepository,
                               IRepository<Role> roleRepository,
                               IRepository<ExtendedItem> extendedItemRepository)
        {
            this._itemRepository = itemRepository;
            this._roleRepository = roleRepository;
            this._extendedItemRepository = extendedItemRepository;
        }

        /// <summary>
        /// The item ids are the ListAttributes GUIDs, so they are identical in every project. Each
        /// attribute gets a type 13 role to referenceFolderId whose Tag is the entry's IndexOf
        /// position. CreateCategoryLayoutColumnAttributesAsync uses that same number for the
        /// attribute's column id and order.
        /// </summary>
        public async Task CreateAllAttributesAsync(Guid referenceFolderId, string projectKey)
        {
            var allAttributesToCreate = new List<Item>();
            var allExtendedItemToCreate = new List<ExtendedItem>();
            var allRolesToCreate = new List<Role>();


            foreach (var attribute in ListAttributes.ListAttributeDictionary)
            {
                // CreatedBy and ModifiedBy carry the one fixed GUID used for every item this class
                // creates.
                var itemAttribute = new Item
                {
                    Id = attribute.Value,
                    TypeId = 20, //type attributes
                    Name = attribute.Key,
                    Description = "",
                    CreatedDate = DateTime.UtcNow,
                    ModifiedDate = DateTime.UtcNow,
                    CreatedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                    ModifiedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                    InheritPermissions = true
                };

                allAttributesToCreate.Add(itemAttribute);

                var rolesAttribute = new Role
                {
                    Item1_Id = itemAttribute.Id,
                    TypeId = 13, //type reference
                    Item2_Id = referenceFolderId, //To Citavi Attributes
                    Tag = ListAttributes.ListAttributeDictionary.IndexOf(attribute)
                };

                allRolesToCreate.Add(rolesAttribute);

                var extendedFields = new ExtendedItem
                {
                    Item_Id = itemAttribute.Id,
                    Properties = EXTENDED_ATTRIBUTE_PROPERTIES
                };

                allExtendedItemToCreate.Add(extendedFields);
            }

            // The three writes start without awaiting one another, so there is no order among
            // them. The lists are complete before any write starts.
            var itemsTask = _itemRepository.CreateRangeAsync(allAttributesToCreate, projectKey);
            var rolesTask = _roleRepository.CreateRangeAsync(allRolesToCreate, projectKey);
            var extendedTask = _extendedItemRepository.CreateRangeAsync(allExtendedItemToCreate, projectKey);

            // If any write faults, the await rethrows an exception from it. The other writes are
            // not cancelled and may already have stored their rows.
            await Task.WhenAll(itemsTask, rolesTask, extendedTask);
        }


        /// <summary>
        /// Creates a new value item on every call, with no check for an existing value of the same
        /// name, and no truncation of the name. The value gets two links: a type 6 role from
        /// attributeId with Tag set to order, and a type 7 role from sourceId. A null or empty
        /// value is named Unassigned, but here it is marked IsDefault False and System is left
        /// unset.
        /// </summary>
        public async Task AssignAttributeValueToSource(Guid sourceId, Guid attributeId, string attributeValue, string projectKey, int order)
        {
            var itemsToCreate = new List<Role>();

            //Create Attribute Value
            var itemAttributeValue = new Item
            {
                Id = Guid.NewGuid(),
                TypeId = 21, //type attributes value
                Description = "",
                Name = string.IsNullOrEmpty(attributeValue) ? UNASSIGNED : attributeValue,
                CreatedDate = DateTime.UtcNow,
                ModifiedDate = DateTime.UtcNow,
                CreatedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                ModifiedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                InheritPermissions = true
            };
            var itemTask = _itemRepository.CreateAsync(itemAttributeValue, projectKey);



            var extendedFields = new ExtendedItem
            {
                Item_Id = itemAttributeValue.Id,
                Properties = string.Format(EXTENDED_ATTRIBUTE_VALUE_PROPERTIES, "False")
            };
            var extendedTask = _extendedItemRepository.CreateAsync(extendedFields, projectKey);

            var role1 = new Role
            {
                Item1_Id = attributeId,
                TypeId = 6,
                Item2_Id = itemAttributeValue.Id,
                Tag = order
            };

            itemsToCreate.Add(role1);

            var role2 = new Role
            {
                Item1_Id = sourceId,
                TypeId = 7,
                Item2_Id = itemAttributeValue.Id,
            };

            itemsToCreate.Add(role2);


            var rolesTask = _roleRepository.CreateRangeAsync(itemsToCreate, projectKey);

            await Task.WhenAll(itemTask, extendedTask, rolesTask);
        }

        /// <summary>
        /// listValueAlreadyExisted is read and extended in place. Sharing one dictionary across
        /// calls is what keeps a repeated value from getting a second item. Matching goes through
        /// ToLower, which follows the current culture's case rules. If the final writes fail, the
        /// dictionary still holds the ids added in this call. An empty metaDataList passes empty
        /// lists to all three repositories.
        /// </summary>
        public async Task AssignListAttributeValueToSourcesAsync(List<MetaData> metaDataList, string projectKey, Dictionary<(Guid, string), Guid> listValueAlreadyExisted, Guid memoId)
        {
            var itemsToCreate = new List<Role>();
            var itemsItemsToCreate = new List<Item>();
            var itemsExtendedIemsToCreate = new List<ExtendedItem>();

            foreach (MetaData metaData in metaDataList)
            {
                // Gives the attribute its Unassigned value, with Tag 0 and IsDefault True, before
                // any other value. Once it is cached, later entries for the same attribute skip
                // this block.
                if (listValueAlreadyExisted.ContainsKey((metaData.AttributeId, UNASSIGNED.ToLower())) == false)
                {
                    //Create Unassigned Attribute Value
                    var itemUnassignedAttributeValue = new Item
                    {
                        Id = Guid.NewGuid(),
                        TypeId = 21, //type attributes value
                        Description = "",
                        Name = UNASSIGNED,
                        CreatedDate = DateTime.UtcNow,
                        ModifiedDate = DateTime.UtcNow,
                        CreatedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                        ModifiedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                        InheritPermissions = true,
                        System = true
                    };
                    itemsItemsToCreate.Add(itemUnassignedAttributeValue);
                    listValueAlreadyExisted.Add((metaData.AttributeId, UNASSIGNED.ToLower()), itemUnassignedAttributeValue.Id);

                    itemsExtendedIemsToCreate.Add(new ExtendedItem
                    {
                        Item_Id = itemUnassignedAttributeValue.Id,
                        Properties = string.Format(EXTENDED_ATTRIBUTE_VALUE_PROPERTIES, "True")
                    });

                    itemsToCreate.Add(new Role
                    {
                        Item1_Id = metaData.AttributeId,
                        TypeId = 6, //type attributes value
                        Item2_Id = itemUnassignedAttributeValue.Id,
                        Tag = 0
                    });
                }

                // Does the same for Not Applicable, with Tag 1 and IsDefault False. Both system
                // values are added even when the entry's own value is neither.
                if (listValueAlreadyExisted.ContainsKey((metaData.AttributeId, NOTAPPLICABLE.ToLower())) == false)
                {
                    //Create Not Applicable Attribute Value
                    var itemNotApplAttributeValue = new Item
                    {
                        Id = Guid.NewGuid(),
                        TypeId = 21, //type attributes value
                        Description = "",
                        Name = NOTAPPLICABLE,
                        CreatedDate = DateTime.UtcNow,
                        ModifiedDate = DateTime.UtcNow,
                        CreatedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                        ModifiedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                        InheritPermissions = true,
                        System = true
                    };
                    itemsItemsToCreate.Add(itemNotApplAttributeValue);
                    listValueAlreadyExisted.Add((metaData.AttributeId, NOTAPPLICABLE.ToLower()), itemNotApplAttributeValue.Id);

                    itemsExtendedIemsToCreate.Add(new ExtendedItem
                    {
                        Item_Id = itemNotApplAttributeValue.Id,
                        Properties = string.Format(EXTENDED_ATTRIBUTE_VALUE_PROPERTIES, "False")
                    });

                    itemsToCreate.Add(new Role
                    {
                        Item1_Id = metaData.AttributeId,
                        TypeId = 6, //type attributes value
                        Item2_Id = itemNotApplAttributeValue.Id,
                        Tag = 1
                    });
                }


                // Null or empty becomes Unassigned, which the first block has just cached, so such
                // entries reuse the Unassigned item.
                string attribVal = string.IsNullOrEmpty(metaData.AttributeValue) ? UNASSIGNED : metaData.AttributeValue;

                Guid id;
                // A cached id is reused, so no new item, extended item or type 6 role is made;
                // only the links below are added. A value reading "not applicable" in any casing
                // reuses the system Not Applicable item.
                if (listValueAlreadyExisted.ContainsKey((metaData.AttributeId, attribVal.ToLower())))
                {
                    id = listValueAlreadyExisted[(metaData.AttributeId, attribVal.ToLower())];
                }
                else
                {
                    //Create Attribute Value
                    var itemAttributeValue = new Item
                    {
                        Id = Guid.NewGuid(),
                        TypeId = 21, //type attributes value
                        Description = "",
                        Name = attribVal.Length <= 255 ? attribVal : attribVal.Substring(0, 255),
                        CreatedDate = DateTime.UtcNow,
                        ModifiedDate = DateTime.UtcNow,
                        CreatedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                        ModifiedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                        InheritPermissions = true,
                        System = false
                    };
                    // The name is cut to its first 255 characters, but the cache key keeps the
                    // whole lowercased text. Two long values that differ only after character 255
                    // therefore get two items with the same name.
                    itemsItemsToCreate.Add(itemAttributeValue);
                    id = itemAttributeValue.Id;
                    listValueAlreadyExisted.Add((metaData.AttributeId, attribVal.ToLower()), id);

                    itemsExtendedIemsToCreate.Add(new ExtendedItem
                    {
                        Item_Id = id,
                        Properties = string.Format(EXTENDED_ATTRIBUTE_VALUE_PROPERTIES, "False")
                    });


                    // Tag is the number of cached entries for this attribute minus one, counted
                    // after this value was added. Example: a new attribute holds Unassigned and
                    // Not Applicable, so its first real value "Smith" makes three entries and gets
                    // Tag 2, and the next new value gets Tag 3. Entries cached by earlier calls
                    // are counted too, so numbering continues across calls.
                    itemsToCreate.Add(new Role
                    {
                        Item1_Id = metaData.AttributeId,
                        TypeId = 6, //type attributes value
                        Item2_Id = id,
                        Tag = listValueAlreadyExisted.Where(k => k.Key.Item1 == metaData.AttributeId).ToList().Count - 1
                    });
                }

                // Every entry, new or reused, links its source to the value with a type 7 role.
                itemsToCreate.Add(new Role
                {
                    Item1_Id = metaData.SourceId,
                    TypeId = 7,
                    Item2_Id = id,
                });

                // Guid.Empty means no memo; otherwise the memo gets the same type 7 link to the
                // value.
                if (memoId != Guid.Empty)
                {
                    itemsToCreate.Add(new Role
                    {
                        Item1_Id = memoId,
                        TypeId = 7,
                        Item2_Id = id,
                    });
                }


            }
            // Writes start only after the loop, so nothing is stored until every entry has been
            // processed.
            var itemsTask = this._itemRepository.CreateRangeAsync(itemsItemsToCreate, projectKey);
            var itemsExtendedTask = this._extendedItemRepository.CreateRangeAsync(itemsExtendedIemsToCreate, projectKey);
            var rolesTask = this._roleRepository.CreateRangeAsync(itemsToCreate, projectKey);

            await Task.WhenAll(itemsTask, itemsExtendedTask, rolesTask);
        }

        /// <summary>
        /// Runs synchronously despite the Async suffix. Each column's Identifier is the attribute
        /// GUID, and Id and OrderId both take the entry's IndexOf position, which matches the Tag
        /// set in CreateAllAttributesAsync. Every column is visible, with Size -1.
        /// </summary>
        public List<CategoryLayoutColumn> CreateCategoryLayoutColumnAttributesAsync()
        {
            var categoryLayoutColumns = new List<CategoryLayoutColumn>();

            foreach (var attribute in ListAttributes.ListAttributeDictionary)
            {
                var categoryLayoutColumn = new CategoryLayoutColumn
                {
                    Identifier = attribute.Value,
                    Id = ListAttributes.ListAttributeDictionary.IndexOf(attribute),
                    OrderId = ListAttributes.ListAttributeDictionary.IndexOf(attribute),
                    Hidden = false,
                    Size = -1
                };
                categoryLayoutColumns.Add(categoryLayoutColumn);
            }
            return categoryLayoutColumns;
        }

    }
}
