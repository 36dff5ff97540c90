/*
 * Contract for turning a JsonNode tree into stream data and back.
 */
using System.IO;

namespace Hive.Json
{
    public interface IJsonFormatter
    {
        void Serialize( Stream stream, JsonNode node );

        JsonNode Deserialize( Stream stream );
    }
}
