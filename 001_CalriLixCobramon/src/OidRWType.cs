/*
 * Defines the three read/write modes that an OID entry can have.
 */
namespace CalriLix.Cobramon
{
    enum OidRWType
    {
        AddNew = 0,
        ReadOnly = 1,
        ReadWrite = 2,
    }
}
