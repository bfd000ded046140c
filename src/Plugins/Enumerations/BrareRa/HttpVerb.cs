/*
 * Names the four HTTP methods GET, POST, PUT and DELETE as enum values.
 */
namespace AutoMate.Plugins.BrareRa
{
    public enum HttpVerb
    {
        GET,
        POST,
        PUT,
        DELETE
    }
}
