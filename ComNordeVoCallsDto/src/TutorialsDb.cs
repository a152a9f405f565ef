/*
 * Protobuf-net message holding tutorial configuration: a version, one required linear tutorial, a
 * list of event tutorials, and six lists of integer loading-hint entries split by the situation
 * named in each field. ToString renders the version and linear tutorial first, then each non-null
 * list as a bracketed block in tag order, with each integer on its own line. The six hint lists
 * share one shape, so adding another means a new tag, a new field and a matching block in
 * ToString.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
    [ProtoContract()]
    public class TutorialsDb
    {
        [ProtoMember(1, IsRequired = true, Name = @"version")]
        public int version;
        /// <summary>
        /// linear and each entry of events share the LinearTutorialDb type; only linear is
        /// required, and events can be absent and stay null.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"linear")]
        public LinearTutorialDb linear;
        [ProtoMember(3, IsRequired = false, Name = @"events")]
        public List<LinearTutorialDb> events;
        /// <summary>
        /// The hint lists hold only ints, and this type gives them no further meaning; tags 4 to 9
        /// must stay fixed so existing data reads back into the right list.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"loading_hints_general")]
        public List<int> loading_hints_general;
        [ProtoMember(5, IsRequired = false, Name = @"loading_hints_no_faction_vehicule")]
        public List<int> loading_hints_no_faction_vehicule;
        [ProtoMember(6, IsRequired = false, Name = @"loading_hints_faction_vehicule")]
        public List<int> loading_hints_faction_vehicule;
        [ProtoMember(7, IsRequired = false, Name = @"loading_hints_fun_facts")]
        public List<int> loading_hints_fun_facts;
        [ProtoMember(8, IsRequired = false, Name = @"loading_hints_first_launch")]
        public List<int> loading_hints_first_launch;
        [ProtoMember(9, IsRequired = false, Name = @"loading_hints_tutorial_not_complete")]
        public List<int> loading_hints_tutorial_not_complete;
        public override string ToString()
        {
            var result = "{\n";
            result = result + "version" + ":";
            result = result + " " + version;
            result = result + "\n";
            result = result + "linear" + ":";
            // linear is printed without a null check, so if it is null the line reads "linear: ".
            result = result + " " + linear;
            result = result + "\n";
            if (null != events) {
                result = result + "events" + ":[\n";
                foreach (var val in events) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            // Each hint list follows the same pattern: null omits the block, and an empty list
            // prints the header and closing bracket with nothing between. For example, [2, 5]
            // prints "loading_hints_general:[\n 2\n 5\n]\n".
            if (null != loading_hints_general) {
                result = result + "loading_hints_general" + ":[\n";
                foreach (var val in loading_hints_general) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            if (null != loading_hints_no_faction_vehicule) {
                result = result + "loading_hints_no_faction_vehicule" + ":[\n";
                foreach (var val in loading_hints_no_faction_vehicule) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            if (null != loading_hints_faction_vehicule) {
                result = result + "loading_hints_faction_vehicule" + ":[\n";
                foreach (var val in loading_hints_faction_vehicule) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            if (null != loading_hints_fun_facts) {
                result = result + "loading_hints_fun_facts" + ":[\n";
                foreach (var val in loading_hints_fun_facts) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            if (null != loading_hints_first_launch) {
                result = result + "loading_hints_first_launch" + ":[\n";
                foreach (var val in loading_hints_first_launch) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            if (null != loading_hints_tutorial_not_complete) {
                result = result + "loading_hints_tutorial_not_complete" + ":[\n";
                foreach (var val in loading_hints_tutorial_not_complete) {
                    result = result + " " + val;
                    result = result + "\n";
                }
                result = result + "]\n";
            }
            // The closing brace is appended after all optional blocks, so the output ends with
            // "}\n" whatever is null.
            result = result + "}\n";
            return result;
        }
    }
}
