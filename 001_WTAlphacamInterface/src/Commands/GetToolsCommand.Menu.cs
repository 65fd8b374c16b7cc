namespace WTAlphacamInterface.Commands
{
    public partial class GetToolsCommand
    {
        private void CreateMenuItems()
        {
            commandItem = acam.Frame.CreateCommandItem();
            commandItem.OnCommand += commandItem_OnCommand;
            commandItem.OnUpdate += commandItem_OnUpdate;
            MenuCommandID = AlphacamEvents.AddMenuItemAndButton(commandItem, commandName, ImageName);
        }
    }
}
