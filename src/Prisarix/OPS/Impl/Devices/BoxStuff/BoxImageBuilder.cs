/*
 * Renders a 400×400 bitmap of a bus box: a rectangle with a top and a bottom strip of numbered
 * contact cells, plus arrows and device labels for the cables on those contacts. CreateImage sets
 * BoxContactCount, CreateBmp clears a white canvas, and DrawBox draws the frame, then the cells,
 * then the arrows. For arrows, each serve socket of the box is traced with the bus builder, and
 * each contact group found on that bus is drawn once. Contacts already recorded on the opposite
 * side count as crossings and keep the direction recorded for them; the remaining contacts are
 * drawn and recorded for later groups.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Prisarix.Kit.ImageContainer;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Drawing;
using Prisarix.Utils;
using Prisarix.OPS.Interfaces.Services;

// ReSharper disable PossibleNullReferenceException

namespace Prisarix.OPS.Impl.Devices.BoxStuff
{
    /// <summary>
    /// Вспомогательный класс для построения изображения коробки
    /// </summary>
    internal sealed class BoxImageBuilder
    {
        /// <summary>
        /// OUT puts the arrowhead at the far end of the shaft, away from the box; IN puts it on the
        /// box edge, pointing into the box (see DrawContactArrow).
        /// </summary>
        private enum ArrowDir
        {
            IN, OUT
        }

        /// <summary>
        /// Number of contact cells across the box. Every cell width is divided by it, so it must be
        /// positive before drawing; CreateImage ensures this.
        /// </summary>
        public int BoxContactCount = 0;

        //Шрифт, который используется при подписи контактов на коробке
        private readonly string _fontName = SystemFonts.DefaultFont.FontFamily.Name;

        //Длина стрелки в пропорциях cm устройства
        private readonly float ARROW_LENGTH = 0.8F;

        //Отступы от краёв коробки до начала иконки (в процентах)
        private readonly float CONTACT_CELL = 0.4f;

        //Размер шрифта для отображения подписей контактов в точечных пикселах
        private readonly int CONTACT_CELL_TEXT = 4;

        //Размер коробки в процентах по X-оси относительно устройства
        private readonly float BOX_X_SIZE = 0.9F;

        //Размер коробки в процентах по Y-оси относительно устройства
        private readonly float BOX_Y_SIZE = 0.6F;

        //Размер генерируемой иконки (пикселы)
        private readonly int X_SIZE = 250;

        private readonly int Y_SIZE = 250;

        //Смещение текста подписи устройства
        private readonly float DEV_TITLE_SHIFT = 0.05F;

        /// <summary>
        /// Field initializers run before this body, so these are the values actually used: a
        /// 400×400 image, a 360×120 box, 40 px arrows, a 44 px label shift and font size 10.
        /// </summary>
        public BoxImageBuilder()
        {
            _fontName = SystemFonts.DefaultFont.FontFamily.Name;
            CONTACT_CELL = 0.4f;
            CONTACT_CELL_TEXT = 10;
            BOX_X_SIZE = 0.9F;
            BOX_Y_SIZE = 0.3F;
            X_SIZE = 400;
            Y_SIZE = 400;
            ARROW_LENGTH = 0.1F;
            DEV_TITLE_SHIFT = 0.11F;
        }

        #region Метод CreateBmp Создать картинку для коробки
          
        /// <summary>
        /// Returns null for a box with zero or fewer contact pairs, which also keeps
        /// BoxContactCount from being zero.
        /// </summary>
        public static IImageSource CreateImage(IOpsBusBox busBox)
        {
            if (busBox.Db.ContactPairCount <= 0)  
            {
               return null; 
            }

            var bbb = new BoxImageBuilder
            {
                BoxContactCount = busBox.Db.ContactPairCount
            };

            return bbb.CreateBmp(busBox);
        }

        private IImageSource CreateBmp(IOpsBusBox busBox)
        {
            IImageSource result;

            // The image is taken out inside the using block, before the drawing context is
            // disposed.
            using (var bmp = new BitmapDrawContext(X_SIZE, Y_SIZE))
            {
                bmp.Clear(CwColors.White);

                DrawBox(bmp, busBox);

                result = bmp.GetImage();

            }

            return result;
        }

        #endregion 

        #region DrawBox Нарисовать frame коробки и рамку-окончание (контакты)

        private void DrawBox(IDrawContext context, IOpsBusBox device)
        {
            // With the constructor's sizes: box 360×120, start (20, 140), end (380, 260), so the
            // box sits centred with 20 px side margins and 140 px top and bottom margins.
            var boxSize = new SizeF(X_SIZE*BOX_X_SIZE, Y_SIZE*BOX_Y_SIZE);
            var start = new PointF((X_SIZE*(1 - BOX_X_SIZE)/2), (Y_SIZE*(1 - BOX_Y_SIZE)/2));
            var end = start + boxSize;

            context.DrawRectangle(DrawPens.Black, start.X, start.Y, boxSize.Width, boxSize.Height);

            // Cells and arrows share the same start, end and size, so arrows land on the cell
            // centres.
            DrawContacts(start, end, boxSize, context);

            DrawArrows(context, start, end, boxSize, device);
        }

        #endregion

        #region DrawArrows Нарисовать стрелки для подключения шлейфов к контактам

        private void DrawArrows(IDrawContext context,
                                PointF start,
                                PointF end,
                                SizeF boxSize,
                                IOpsBusBox device)
        {
            var servSockArr = device.GetServeSocketList();

            foreach (var opsSlotSocket in servSockArr)
            {
                ProcessSocket(device, opsSlotSocket, context, start, end, boxSize);
            }

        }

        #region private void ProcessSocket
        private void ProcessSocket(IOpsBusBox device, 
                                   IOpsSlotSocket socket, 
                                   IDrawContext context, 
                                   PointF start,
                                   PointF end, 
                                   SizeF boxSize)
        {
            // Without a bus builder service no arrows are drawn, though the frame and cells
            // already are.
            var allDevices = CwPlatform.Resolve<IOpsBusBuilder>();

            if (allDevices == null)
                return;

            var busItems = allDevices.Build(socket, false);

            // The bus may pass through several boxes; only entries for this box, matched by AcId,
            // are used. The root item must be an IBusPointItem for the cast to succeed.
            var boxeArr = ((IBusPointItem)busItems.RootItem).Boxes.Where(item => item.BusBox.AcId == device.AcId);

            // Groups already drawn for this socket. A group that appears as one entry's
            // NextContactGroup and another entry's ContactGroup is drawn only once.
            var groupArray = new List<IOpsBoxContactGroup>();
            // Contacts recorded on side A and on side B for this socket only. A group drawn later
            // looks up its contacts in the opposite side's list.
            var oldGroupsA = new List<ContactsWithDirection>();
            var oldGroupsB = new List<ContactsWithDirection>();

            foreach (var box in boxeArr)
            {
                if (box.ContactGroup != null)
                {
                    if (groupArray.IndexOf(box.ContactGroup) == -1)
                    {
                        DrawContactGroupArrows(box.ContactGroup, boxSize,
                                               start, end, context, oldGroupsA, oldGroupsB);

                        groupArray.Add(box.ContactGroup);
                    }
                }

                if (box.NextContactGroup != null)
                {
                    if (groupArray.IndexOf(box.NextContactGroup) == -1)
                    {
                        DrawContactGroupArrows(box.NextContactGroup, boxSize,
                                               start, end, context, oldGroupsA, oldGroupsB);

                        groupArray.Add(box.NextContactGroup);
                    }
                }
            }
        }

        /// <summary>
        /// Side A is drawn first against B's history. Side B is drawn next against A's history,
        /// which by then may include the A contacts this same group just recorded.
        /// </summary>
        private void DrawContactGroupArrows(IOpsBoxContactGroup contactGroup,
                                                      SizeF boxSize,
                                                      PointF start,
                                                      PointF end,
                                                      IDrawContext context,
                                                      List<ContactsWithDirection> oldContactsA,
                                                      List<ContactsWithDirection> oldContactsB)
        {
            if (contactGroup.ABoxContacts != null)
            {
                DrawContactsArrows(contactGroup, contactGroup.ABoxContacts, contactGroup.BBoxContacts,
                                   boxSize, start, end, context, oldContactsA, oldContactsB, true);
            }

            if (contactGroup.BBoxContacts != null)
            {
                DrawContactsArrows(contactGroup, contactGroup.BBoxContacts, contactGroup.ABoxContacts,
                                   boxSize, start, end, context, oldContactsB, oldContactsA, false);
            }

        }

        private void DrawContactsArrows(IOpsBoxContactGroup contactGroup,
                                        IOpsBoxContact mainContacts,
                                        IOpsBoxContact opositeContacts,
                                        SizeF boxSize,
                                        PointF start,
                                        PointF end,
                                        IDrawContext context,
                                        List<ContactsWithDirection> mainOldContacts,
                                        List<ContactsWithDirection> oposOldContactsB,
                                        bool IsASide)
        {
            var result = new List<int>();
            // Splits this side's contact numbers. Those already recorded on the opposite side go
            // into dir.Contacts as crossings; all others go into result.
            var dir = FindCrossingNew(oposOldContactsB, mainContacts.Contacts, result);

            if (dir.Contacts.Count != 0)
            {
               // Crossings reuse the direction found with them: IN when dir.IsIn is set, otherwise
               // OUT.
               var dir2 =  ArrowDir.OUT;

               if(dir.IsIn)
               {
                   dir2 = ArrowDir.IN;
               }

               // When every contact crosses, the other side has no contacts and routing is on, the
               // crossed contacts are split in half. The first half gets the reversed arrow and
               // the second half the original one, which takes the extra contact when the count
               // is odd.
               if (result.Count == 0 && opositeContacts.Contacts.Count == 0 && contactGroup.BoxCableRoutingPrp != OpsBoxCableRoutingEnum.None)
               {
                   // Example: 5 crossed contacts give 5 / 2 = 2 drawn with the reversed arrow and
                   // 3 drawn with dir2. With a single contact the first call is skipped and that
                   // contact is drawn with dir2.
                   if (dir.Contacts.Count / 2 > 0)
                       DrawContacts(boxSize, mainContacts, start, end,
                           dir.Contacts.GetRange(0, dir.Contacts.Count / 2), context, contactGroup.DevicePrp, GetOppositeDirection(dir2));

                   DrawContacts(boxSize, mainContacts, start, end,
                       dir.Contacts.GetRange(dir.Contacts.Count / 2, dir.Contacts.Count - dir.Contacts.Count / 2), context, contactGroup.DevicePrp, dir2);
               }
               else
               {
                   DrawContacts(boxSize, mainContacts, start, end,
                           dir.Contacts, context, contactGroup.DevicePrp, dir2);
               }
            }

            // Contacts not found on the opposite side are new on this bus, so they get their own
            // arrows, label and history record.
            if(result.Count != 0)
            {
                var oppDirection = ArrowDir.IN;
                var isReturnWay = false;

                //Если не было пересечения
                //То необходимо определить направление стрелки в случае:
                //только, что накинутого контакта - совместно с имеющимися свободными контактами в коробке,
                //и при этом, по данному вызову.
                if (IsASide)
                {
                    if(dir.IsIn)
                    {
                        oppDirection = ArrowDir.OUT;
                    }
                }
                else
                {
                    // On side B the arrow points OUT and is marked as the return way when the
                    // group's A side has contacts; otherwise it points IN.
                    if (opositeContacts != null && opositeContacts.Contacts.Count != 0)
                    {
                        oppDirection = ArrowDir.OUT;
                        isReturnWay = true;
                    }
                }

                // If some of this side's contacts crossed, the list is longer than the new ones,
                // and the return device label is used; otherwise the forward label is used.
                // Example: contacts 1, 2, 3 with only 2 crossing leave {1, 3}, so 3 > 2 picks
                // DeviceReturnPrp.
                var prev = (mainContacts.Contacts.Count > result.Count)
                               ? contactGroup.DeviceReturnPrp
                               : contactGroup.DevicePrp;

                DrawContacts(boxSize, mainContacts, start, end, result, context,
                                prev,
                                oppDirection);

                // The whole contact list is recorded, crossed contacts included, together with
                // isReturnWay. Nothing is recorded when every contact crossed.
                mainOldContacts.Add(new ContactsWithDirection(mainContacts.Contacts, isReturnWay));

            }
        }

        private ArrowDir GetOppositeDirection(ArrowDir side)
        {
            return side == ArrowDir.IN ? ArrowDir.OUT : ArrowDir.IN;
        }

        /// <summary>
        /// Checks each new contact number against every older record. A match adds the number once
        /// per matching record and overwrites IsIn with that record's flag, so the last matching
        /// record wins. Unmatched numbers are appended to restContacts.
        /// </summary>
        private ContactsWithDirection FindCrossingNew(List<ContactsWithDirection> oldContacts, List<int> newContacts, List<int> restContacts)
        {
            var result = new ContactsWithDirection();
            
            // A null list gives an empty result and leaves restContacts untouched, so the caller
            // draws nothing for this side.
            if ((oldContacts == null) || (newContacts == null))
                return result;

            foreach (var index in newContacts)
            {
                var isContainsOld = false;

                foreach (var itemLeftAndInDirOld in oldContacts)
                {
                    if (itemLeftAndInDirOld.Contacts.IndexOf(index) != -1)
                    {
                        result.Contacts.Add(index);
                        result.IsIn = itemLeftAndInDirOld.IsIn;
                        isContainsOld = true;
                    }
                }

                if (!isContainsOld)
                {
                    restContacts.Add(index);
                }
            }

            return result;
        }

        private void DrawContacts(SizeF boxSize,
                                  IOpsBoxContact groupContact,
                                  PointF start,
                                  PointF end,
                                  List<int> inContacts,
                                  IDrawContext context,
                                  string prevText,
                                  ArrowDir dir)
        {
            // Contact numbers are 1-based cell positions. With 8 contacts each cell is 360 / 8 =
            // 45 px wide.
            var contactCell = boxSize.Width/BoxContactCount;

            //Сторона 
            var sourceY = ((groupContact.ContactSide == OpsBoxLinkContactSide.A) ? start.Y : end.Y);

            //Нарисовать
            foreach (var contactOffset in inContacts)
            {
                // This is the centre of the numbered cell. For example, contact 3 gives 20 + 45*3
                // - 22.5 = 132.5, the middle of the third cell, which spans 110 to 155.
                var sourceX = start.X + (contactCell*contactOffset) - contactCell/2;
                DrawContactArrow(context, sourceX, sourceY, groupContact.ContactSide, dir);
            }


            //prev Вычислим середину и положение Левого-Верхнего угла
            var sX = start.X + (contactCell*inContacts[0]);
            // The mean of sX and eX is start.X + cell*(first + last - 1)/2, the centre of the span
            // from the first listed contact's cell to the last one's. Example: contacts 2..4 give
            // sX = 110 and eX = 155, mean 132.5, the centre of 65 to 200. inContacts must be
            // non-empty; every caller checks this.
            var eX = start.X + ((contactCell*inContacts[inContacts.Count - 1]) - contactCell);

            var middUnderArrow = (sX + eX)/2;

            var sizePrev = context.MeasureString(prevText, _fontName, CONTACT_CELL_TEXT);

            int sign = (groupContact.ContactSide == OpsBoxLinkContactSide.A) ? -1 : 1;

            var offset = Y_SIZE*ARROW_LENGTH;

            // The label is drawn rotated by -90 degrees, so its measured width runs along Y and
            // its height along X. It sits 40 + 44 = 84 px beyond the arrowed edge, above it for
            // side A and below it for side B, and is shifted by half its width and half its
            // height.
            float locStrY = sourceY + ((offset + DEV_TITLE_SHIFT*Y_SIZE) * sign) + sizePrev.Width / 2,
                locStrX = middUnderArrow + sizePrev.Height / 2;

            context.DrawString(prevText, _fontName, CONTACT_CELL_TEXT, context.Brushes.Black,
                               new PointF(locStrX, locStrY), -90, new PointF(0, 0));
        }

        #region private void DrawContactArrow(IDrawContext context,
        private void DrawContactArrow(IDrawContext context,
                                      float x,
                                      float y,
                                      OpsBoxLinkContactSide side,
                                      ArrowDir arrowDir)
        {
            // A 40 px shaft; each head barb reaches 8 px back along the shaft and 8 px to the
            // side.
            var arrLength = Y_SIZE * ARROW_LENGTH;
            var dx = arrLength / 5;
            var dy = arrLength / 5;

            //Высчитаем направление стрелки
            //равно как и сторону, где она нарисуется
            if (side == OpsBoxLinkContactSide.A)
            {
                // Side A arrows rise from the top edge; OUT puts the head at the upper tip.
                if (arrowDir == ArrowDir.OUT)
                {
                    context.DrawLine(DrawPens.Black, x, y, x, y - arrLength);
                    context.DrawLine(DrawPens.Black, x, y - arrLength, x - dx, y - arrLength + dy);
                    context.DrawLine(DrawPens.Black, x, y - arrLength, x + dx, y - arrLength + dy);
                }
                else
                {
                    // IN puts the head on the box edge with its barbs above it, so it points down
                    // into the box.
                    context.DrawLine(DrawPens.Black, x, y, x, y - arrLength);
                    context.DrawLine(DrawPens.Black, x, y, x - dx, y - dy);
                    context.DrawLine(DrawPens.Black, x, y, x + dx, y - dy);
                }
            }
            else
            {
                // Side B mirrors side A, going down from the bottom edge.
                if (arrowDir == ArrowDir.OUT)
                {
                    context.DrawLine(DrawPens.Black, x, y, x, y + arrLength);
                    context.DrawLine(DrawPens.Black, x, y + arrLength, x - dx, y + arrLength - dy);
                    context.DrawLine(DrawPens.Black, x, y + arrLength, x + dx, y + arrLength - dy);
                }
                else
                {
                    context.DrawLine(DrawPens.Black, x, y, x, y + arrLength);
                    context.DrawLine(DrawPens.Black, x, y, x - dx, y + dy);
                    context.DrawLine(DrawPens.Black, x, y, x + dx, y + dy);
                }
            }

            return;     
        }

        #endregion
        #endregion 
        #endregion

        #region DrawContact Нарисовать Контакты на коробке
        private void DrawContacts(PointF start, 
                                  PointF end, 
                                  SizeF boxSize, 
                                  IDrawContext context)
        {
            // Each strip is 40% of the box height, i.e. 48 px. The dividers sit at y = 188 and y =
            // 212, leaving a 24 px band between them.
            var conctactedHeight = boxSize.Height * CONTACT_CELL;
            var cY = conctactedHeight + start.Y;

            context.DrawLine(DrawPens.Black, start.X, cY, end.X, cY);

            var sY = end.Y - conctactedHeight;
            context.DrawLine(DrawPens.Black, start.X, sY, end.X, sY);

            // This is the same cell width as in the arrow overload, so numbers and arrows line up.
            var singstepX = boxSize.Width / BoxContactCount;

            var startText = new PointF(start.X, start.Y);
            var endText = new PointF(start.X, end.Y);
            var startTextN = new PointF(start.X + singstepX / 2, startText.Y + conctactedHeight / 2);
            var endTextN = new PointF(start.X + singstepX / 2, endText.Y - conctactedHeight / 2);

            // Draws one divider per cell at its left edge, running from the top to the bottom of
            // the box; the rightmost edge is the rectangle's own. Each cell gets its 1-based
            // number in both strips.
            for (int k = 0; k < BoxContactCount; k++)
            {
                context.DrawLine(DrawPens.Black, startText, endText);

                var s = (k + 1).ToString();
                var size = context.MeasureString(s, _fontName, CONTACT_CELL_TEXT);

                //Центруем
                var widthSize = (size.Width/ 2);
                var heightSize = (size.Height/2);

                size.Width = widthSize;
                size.Height = heightSize;

                // size was halved just above, so subtracting it centres the number on the cell's
                // strip centre. For the first of 8 cells that centre is (42.5, 164) in the top
                // strip.
                var stringStart = startTextN - size;
                context.DrawString(s, _fontName, CONTACT_CELL_TEXT, context.Brushes.Black, stringStart);

                stringStart = endTextN - size;
                context.DrawString(s, _fontName, CONTACT_CELL_TEXT, context.Brushes.Black, stringStart);

                startText.X += singstepX;
                endText.X += singstepX;
                startTextN.X += singstepX;
                endTextN.X += singstepX;
            }

        }
        #endregion
    }
}
