/*
 * Converts a parsed OSM relation into a scene-model relation and passes it to the wrapped model
 * visitor. A relation tagged type=multipolygon has its members turned into areas by the
 * multipolygon helper. Any other relation keeps only its member ids, grouped by role.
 */
namespace ActionStreetMap.Osm.Visitors
{
    /// <summary>
    ///     Represents relation visitor.
    /// </summary>
    public class RelationVisitor: ElementVisitor
    {
        /// <summary>
        ///     Creates instance of RelationVisitor.
        /// </summary>
        /// <param name="modelVisitor">Original model visitor.</param>
        /// <param name="objectPool">Pool of arbitary objects.</param>
        public RelationVisitor(Core.Scene.IModelVisitor modelVisitor, Infrastructure.Utilities.IObjectPool objectPool)
            : base(modelVisitor, objectPool) { }

        /// <summary>
        ///     Visits relation.
        /// </summary>
        /// <param name="relation">Relation element.</param>
        public override void VisitRelation(Entities.Relation relation)
        {
            string type;
            var modelRelation = new Core.Scene.Models.Relation
            {
                Id = relation.Id,
                Tags = relation.Tags
            };
            // Tags may be null, so that check comes first. Only the exact value "multipolygon"
            // takes this branch, and the member count only sets the list's starting capacity.
            if (relation.Tags != null && relation.Tags.TryGetValue("type", out type) && type == "multipolygon")
            {
                modelRelation.Areas = new System.Collections.Generic.List<Core.Scene.Models.Area>(relation.Members.Count);
                Helpers.MultipolygonProcessor.FillAreas(relation, modelRelation.Areas);
            }
            else
            {
                var roleMap = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.HashSet<long>>(relation.Members.Count);
                foreach (var member in relation.Members)
                {
                    // Members that share a role go into one set, so an id repeated under a role is
                    // stored once. For example, (outer,1), (outer,2) and (inner,1) give outer {1,
                    // 2} and inner {1}.
                    if (!roleMap.ContainsKey(member.Role))
                        roleMap.Add(member.Role, new System.Collections.Generic.HashSet<long>());

                    roleMap[member.Role].Add(member.MemberId);
                }

                modelRelation.RoleMap = roleMap;
            }
            ModelVisitor.VisitRelation(modelRelation);
        }
    }
}
