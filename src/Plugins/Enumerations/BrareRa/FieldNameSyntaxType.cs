using AutoMate.Utilities.UI.Attributes;
using R = AutoMate.Resources.Plugins.BrareRa.R;

namespace AutoMate.Plugins.BrareRa
{
    /// <summary>
    /// Field name syntax options.
    /// </summary>
    public enum FieldNameSyntax
    {
        /// <summary>
        /// The Parameter strings, not the member names, are the markup values. For example,
        /// AgentGroupID appears as "agent_group_id".
        /// </summary>
        [EnumMarkupAttribute(ResourceClass = typeof(R), Parameter = "name")]
        Name,
        /// <summary>
        /// The agent name in SkyBot.
        /// </summary>
        [EnumMarkupAttribute(ResourceClass = typeof(R), Parameter = "agent_name")]
        AgentName,
        /// <summary>
        /// The agent ID in SkyBot.
        /// </summary>
        [EnumMarkupAttribute(ResourceClass = typeof(R), Parameter = "agent_id")]
        AgentID,
        /// <summary>
        /// The agent group name in SkyBot.
        /// </summary>
        [EnumMarkupAttribute(ResourceClass = typeof(R), Parameter = "agent_group_name")]
        AgentGroupName,
        /// <summary>
        /// The agent group ID in SkyBot.
        /// </summary>
        [EnumMarkupAttribute(ResourceClass = typeof(R), Parameter = "agent_group_id")]
        AgentGroupID,
    }
}
