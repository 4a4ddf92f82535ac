/*
 * Declares two byte-backed partner enums. Each starts with a placeholder Unknown at 0, whose
 * FieldInfo label reads as a prompt, followed by the real choices.
 */
using Core.Attributes;

namespace Core.Business.Entities.CRM
{
    public partial class Partner
    {
        /// <summary>
        /// The display labels differ from the member names, so UI text must come from FieldInfo
        /// Name rather than ToString.
        /// </summary>
        public enum AgentTypes : byte
        {
            [FieldInfo(Name = "-- Agent Type --")]
            Unknown,
            [FieldInfo(Name = "Nolan")]
            Travis,
            [FieldInfo(Name = "Quinn")]
            Greg
        }

        /// <summary>
        /// The values run from Unknown = 0 to Multi = 6 in declaration order and are stored as
        /// bytes, so inserting or reordering members would change the meaning of saved rows.
        /// </summary>
        public enum TypeOfEntities : byte
        {
            [FieldInfo(Name = "-- Type Of Entity --")]
            Unknown,
            [FieldInfo(Name = "Joint stock company/ Corporation")]
            Corporation,
            [FieldInfo(Name = "Partnership company")]
            Partnership,
            [FieldInfo(Name = "Private enterprise")]
            Private,
            [FieldInfo(Name = "State - owned enterprise")]
            State,
            [FieldInfo(Name = "One member limited liability companies")]
            One,
            [FieldInfo(Name = "Multi-member limited liability company")]
            Multi
        }
    }
}
