/*
 * Single error code ENTITY_NOT_EXISTS with value 0, so default(ErrorCodes) equals it.
 */
namespace Zalvevex.Http
{
    public enum ErrorCodes
    {
        ENTITY_NOT_EXISTS
    }
}
