/*
 * Marking kinds 0 to 2, each with a code and Spanish and English labels; the five names after them
 * are aliases of these three values.
 */
using TalvoDex.Core.Shared.Attributes;

namespace TalvoDex.Core.Shared.Enums
{
    public enum BottleMarkingTypeEnum
    {
        [BottleMarkingTypeInfo("TEXT", "Leyenda", "Legend")]
        Text = 0,
        [BottleMarkingTypeInfo("IMG", "Imagen", "Image")]
        Image,
        [BottleMarkingTypeInfo("BOTH", "Ambos", "Both")]
        TextAndImage,
        MESSAGE = Text,
        LegendMessage = Text,
        IMAGE = Image,
        BothMessage = TextAndImage,
        DEFAULTIMAGEANDMESSAGE = TextAndImage
    }
}
