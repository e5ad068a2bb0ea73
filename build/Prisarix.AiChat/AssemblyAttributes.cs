// The assembly attributes of the products' chats, which this assembly declares for itself as each part's assembly of the
// program does: its Studio plug-in (PlugInSystem loads the assemblies that carry [AddIn] and makes the listed extensions
// their plug-in): the extensions that start each product's chat with the first document the CAD opens (064's
// AiChatExtension, 073's AsuChatExtension), over the chats this assembly holds.
[assembly: Prisarix.Studio.Attributes.AddIn("Prisarix.AiChat", new[]
{
    typeof(Prisarix.CAE.AiChat.AiChatExtension),
    typeof(Prisarix.ASU.AiChat.AsuChatExtension),
})]
