/*
 * Receives device replies over a TCP socket in a BeginReceive/EndReceive loop, collects each chunk
 * in Buffer and, once a chunk contains Delimiter, parses Buffer as one reply by fixed character
 * positions. The command code in the reply selects a case that finds the waiting entry in SendList
 * through SendCmdCheckId, removes it with SendCmdDeleteId and, for some codes, raises a
 * per-command event carrying ACK or NAK, while the failure codes hand the head of SendList to
 * cmdAutoRemoveManager instead. Before that dispatch, a result may be written into cmdResultDic
 * for the command at the head of SendList. After each delimited reply the write position goes back
 * to 0, reception is re-armed with the socket as its own state, and TcpSendCmd is called, so
 * receiving a reply and sending the next command alternate. Buffer, RevBuffer, bufWritePoint,
 * SendList, cmdResultDic and IsProcessing_ReceiveCallback are members that keep their values from
 * one callback to the next.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Windows.Storage;

namespace Omniace.Models
{
    public partial class ComRACentral
    {
        #region -- TCIP

        /// <summary>
        /// <see cref="Socket.BeginReceive(byte[], int, int, SocketFlags, AsyncCallback, object)"/>を
        /// 使用した場合、読み込まれたデータを処理する場所がこのコールバック メソッドだけになる。
        /// メソッドは読み込まれた結果に応じて、
        /// 次のデータ受信を開始するか、受信を終了する。
        /// </summary>
        /// <param name="asyncResult"></param>
        private void ReceiveCallback(IAsyncResult asyncResult)
        {
            // The flag is set on entry and cleared in the outer finally. It reads true only while
            // this callback is running, and it is cleared on every exit path.
            IsProcessing_ReceiveCallback = true;

            // The outer try is there so the finally can clear the processing flag however the
            // method leaves.
            try
            {
                // SendCmdCheckId writes tmpId at the start of each command case before anything
                // reads it, so no value carries over from one case or one reply to the next. The
                // failure cases never touch it.
                int tmpId;
                // The socket comes back from the state argument, which every BeginReceive call in
                // this method passes as its last parameter.
                var sock = asyncResult.AsyncState as Socket;
                // A new argResponse is created in each ACK or NAK branch and passed to exactly one
                // event, so no instance is shared between replies or between listeners.
                RecieveCmdResponseEventArgs argResponse;
                //コールバック発生が通信遮断によるものの場合は例外が発生する。
                //受信した文字数が0の場合も通信断と見なす場合がある。
                //受信した場合はデータのサイズが返る。
                int results = -1;
                // results keeps -1 only until EndReceive returns. If EndReceive throws, the catch
                // returns, so -1 is never used.
                try
                {
                    // EndReceive returns the number of bytes read. If it throws, for example
                    // because the link was closed, the method returns here without calling
                    // BeginReceive again. Reception on this socket then ends. The outer finally
                    // still clears IsProcessing_ReceiveCallback.
                    results = sock.EndReceive(asyncResult);
                }
                catch
                {
                    // This catch names no exception type, so every failure of EndReceive ends
                    // reception the same way. Nothing is written to UIErrorFile on this path,
                    // unlike parse failures further down.
                    return;
                }
                // 0 bytes: the device closed the link, and reception on this socket ends (re-arming
                // would complete at once with 0 bytes again, over and over).
                if (results == 0)
                    return;

                // strRet covers only the bytes of this chunk, from index 0 of RevBuffer up to
                // results, and only the delimiter search below uses it. ASCII decoding turns any
                // byte above 127 into '?'.
                string strRet = Encoding.ASCII.GetString(RevBuffer, 0, results);

                //受信可能量以上は受け取れない
                int copyLength = Math.Min(results, Buffer.Length - bufWritePoint);
                // At most the space left in Buffer is copied. For example, with a 256-byte Buffer,
                // bufWritePoint at 250 and 10 bytes received, only 6 bytes are kept. When results
                // is 0, or Buffer is already full, nothing is copied and bufWritePoint stays where
                // it is.
                if (copyLength > 0)
                {
                    // Each BeginReceive writes into RevBuffer from index 0, so the chunk has to be
                    // copied into Buffer here before reception is re-armed below, or the next
                    // chunk would overwrite it.
                    Array.Copy(RevBuffer, 0, Buffer, bufWritePoint, copyLength);
                    // bufWritePoint goes back to 0 only in the finally below, after a delimited
                    // reply has been handled. A reply split across several callbacks is therefore
                    // assembled in Buffer in arrival order.
                    bufWritePoint += copyLength;
                }

                // The delimiter is looked for in the latest chunk, not in the accumulated Buffer.
                // Only when the chunk holds it is Buffer treated as one whole reply and parsed.
                // Otherwise the chunk stays in Buffer and the else branch re-arms reception, so
                // the next chunk is appended at bufWritePoint.
                if (strRet.IndexOf(Delimiter) >= 0)
                {
                    //もしもここで例外が出たら、RecieveCmdResponseを破棄するしかないかも
                    try
                    {
                        // revstr is the part of Buffer written for this reply, decoded as ASCII.
                        // Index 0 is always the first byte of the reply being assembled, however
                        // many chunks it arrived in.
                        string revstr = Encoding.ASCII.GetString(Buffer, 0, bufWritePoint);
                        // A reply is read by fixed positions. Characters 0–2 hold the result word
                        // and characters 4–6 hold the command code. Any data starts at index 8 and
                        // ends before "\r\n". Enum.Parse throws when those three characters are
                        // not a CommandCode name. The catch below then logs the reply and the
                        // finally still resets the write position and re-arms reception. Nothing
                        // is removed from SendList in that case, so the command waiting for this
                        // reply stays queued.
                        CommandCode cmd = Enum.Parse<CommandCode>(Encoding.ASCII.GetString(Buffer).Substring(4, 3));
                        //コマンドリザルト
                        if (cmdResultDic.ContainsKey(SendList[0].id))
                        {
                            // A result is stored only for the command at the head of SendList, and
                            // only when its id was put into cmdResultDic beforehand. Other ids get
                            // nothing stored. IndexOf greater than 8 means at least one data
                            // character sits between index 8 and "\r\n". For example, with "\r\n"
                            // at index 13 the data is Substring(8, 5), which is characters 8 to
                            // 12. When "\r\n" is at index 8 or is absent (-1), a result without
                            // data is stored. The result word also goes through Enum.Parse, so a
                            // word that is not a CmdResult.Result name throws and nothing is
                            // stored.
                            if (revstr.IndexOf("\r\n") > 8)
                            {
                                //データが入ったリザルトが入っていたら
                                cmdResultDic[SendList[0].id] = new CmdResult(Enum.Parse<CmdResult.Result>(revstr.Substring(0, 3)), cmd, revstr.Substring(8, revstr.IndexOf("\r\n") - 8));
                            }
                            else
                            {
                                //データが入っていないリザルト
                                cmdResultDic[SendList[0].id] = new CmdResult(Enum.Parse<CmdResult.Result>(revstr.Substring(0, 3)), cmd);
                            }
                        }

                        // Every case below follows the same order. SendCmdCheckId looks up the
                        // queued command with that code, and a positive id means one is waiting.
                        // Only then is the command removed with SendCmdDeleteId. Removal comes
                        // before the event, so handlers already see the queue without that
                        // command. When the id is zero or less, nothing is removed and no event is
                        // raised, though a result may already have been stored above.
                        switch (cmd)
                        {
                            #region     Operation Function

                            // Only ACK and NAK raise the event, and any other result word removes
                            // the command without one. The event carries tmpId so a listener can
                            // tell which sent command was answered.
                            case CommandCode.E01:
                                // The lookup uses the same code as the case label, so a reply is
                                // matched to a queued command by code alone, not by its position
                                // in SendList. Which entry is returned when several share a code
                                // is decided inside SendCmdCheckId.
                                tmpId = SendCmdCheckId(CommandCode.E01);
                                if (tmpId > 0)
                                {
                                    // Removal is by the id the lookup returned, not by code, so
                                    // other queued commands with the same code are not named in
                                    // this call.
                                    SendCmdDeleteId(tmpId);
                                    // A C# string switch compares ordinally and is case-sensitive.
                                    // Only the exact upper-case words ACK and NAK at the very
                                    // start of revstr select a branch.
                                    switch (revstr.Substring(0, 3))
                                    {
                                        // This text match does not depend on the CmdResult.Result
                                        // parse above, so the branch works even when the head id
                                        // was not registered in cmdResultDic.
                                        case "ACK":
                                            // Only the id and the result go into the arguments.
                                            // Text after index 8 is not passed on and can be
                                            // reached only through cmdResultDic, when the head id
                                            // was registered there.
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            // With no handler attached, the null-conditional call
                                            // does nothing, and the removal above is not undone.
                                            ComResE01Recieved?.Invoke(this, argResponse);
                                            // This break leaves only the inner switch on the
                                            // result word. The outer case still ends with its own
                                            // break.
                                            break;
                                        case "NAK":
                                            // NAK uses the same event as ACK, so a handler tells
                                            // the two apart only by the Result in the arguments.
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            // Handlers run on the thread of this callback, inside
                                            // the try and before the finally re-arms reception. A
                                            // slow handler therefore holds back both the next
                                            // receive and the next TcpSendCmd.
                                            ComResE01Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                // Leaving the outer switch sends control to the finally, which
                                // clears bufWritePoint, re-arms BeginReceive and calls TcpSendCmd.
                                break;
                            // E04 handling matches E01, with its own event. Only ACK and NAK reach
                            // the listener.
                            case CommandCode.E04:
                                // E04 looks up its own code, so its reply never removes a queued
                                // E01 or a command with any other code, even though the reply
                                // layout is the same.
                                tmpId = SendCmdCheckId(CommandCode.E04);
                                if (tmpId > 0)
                                {
                                    // TcpSendCmd runs only after this switch, so this removal has
                                    // taken effect before the next command to send is chosen.
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            // An exception thrown by a ComResE04Recieved handler
                                            // lands in the catch below and is logged.
                                            // SendCmdDeleteId has already run by then.
                                            ComResE04Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResE04Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            // E10 follows the E01 pattern with ComResE10Recieved, raised only for
                            // ACK or NAK after the command is removed.
                            case CommandCode.E10:
                                tmpId = SendCmdCheckId(CommandCode.E10);
                                if (tmpId > 0)
                                {
                                    // If SendCmdDeleteId itself throws, the inner switch is
                                    // skipped, no event is raised, and the catch below logs the
                                    // exception.
                                    SendCmdDeleteId(tmpId);
                                    // The switch reads the first three characters of revstr. If
                                    // fewer than three characters were written for this reply,
                                    // Substring throws and the catch below logs it.
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResE10Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResE10Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            // E11 is the first code in this switch that is handled as removal
                            // only. Its result is still stored in cmdResultDic when the id at the
                            // head of SendList was registered there.
                            case CommandCode.E11:
                                tmpId = SendCmdCheckId(CommandCode.E11);
                                if (tmpId > 0)
                                {
                                    // E11 raises no event, and its matching command is only taken
                                    // off the queue. The same holds for every case below that has
                                    // no inner switch on the result word.
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            // E22, E23 and E24 repeat the E01 pattern, each with its own event.
                            case CommandCode.E22:
                                tmpId = SendCmdCheckId(CommandCode.E22);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    // When the word is neither ACK nor NAK, the inner switch has
                                    // no default. Control falls through to the outer break with no
                                    // event and no log entry.
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResE22Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResE22Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            case CommandCode.E23:
                                tmpId = SendCmdCheckId(CommandCode.E23);
                                if (tmpId > 0)
                                {
                                    // Every event in this switch is raised after SendCmdDeleteId,
                                    // so a handler that queues a new E23 cannot have it removed by
                                    // this same reply.
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResE23Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResE23Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            // Each event is raised in one place only in this method. A
                            // ComResE24Recieved listener therefore hears only replies whose code
                            // field reads E24.
                            case CommandCode.E24:
                                tmpId = SendCmdCheckId(CommandCode.E24);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResE24Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResE24Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;

                            // The M commands below follow the same pattern as the E commands. The
                            // matching queued command is removed first, then the event is raised
                            // for ACK or NAK.
                            case CommandCode.M01:
                                // This case runs only when positions 4 to 6 of the reply read M01.
                                // When they read HAD, DEL, FMT or BSY, the reply goes to the
                                // failure region and this lookup is not made.
                                tmpId = SendCmdCheckId(CommandCode.M01);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResM01Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResM01Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            // M02 to M09, M12, M13 and M99 below each have their own event and
                            // otherwise match M01 step for step.
                            case CommandCode.M02:
                                tmpId = SendCmdCheckId(CommandCode.M02);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResM02Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResM02Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            case CommandCode.M03:
                                tmpId = SendCmdCheckId(CommandCode.M03);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResM03Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResM03Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            case CommandCode.M04:
                                tmpId = SendCmdCheckId(CommandCode.M04);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            // Every event in this method uses
                                            // RecieveCmdResponseEventArgs. Listeners for different
                                            // codes tell calls apart by the event they subscribed
                                            // to and by the id.
                                            ComResM04Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResM04Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            case CommandCode.M05:
                                tmpId = SendCmdCheckId(CommandCode.M05);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResM05Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResM05Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            case CommandCode.M06:
                                tmpId = SendCmdCheckId(CommandCode.M06);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResM06Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResM06Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            case CommandCode.M07:
                                tmpId = SendCmdCheckId(CommandCode.M07);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResM07Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResM07Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            case CommandCode.M08:
                                tmpId = SendCmdCheckId(CommandCode.M08);
                                if (tmpId > 0)
                                {
                                    // The null-conditional call reads the event field once. A
                                    // handler that unsubscribes during the call does not stop the
                                    // invocation already under way.
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResM08Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResM08Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            case CommandCode.M09:
                                tmpId = SendCmdCheckId(CommandCode.M09);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResM09Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResM09Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            case CommandCode.M12:
                                tmpId = SendCmdCheckId(CommandCode.M12);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResM12Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResM12Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            case CommandCode.M13:
                                tmpId = SendCmdCheckId(CommandCode.M13);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResM13Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResM13Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            // M99 is matched like the other M codes, and nothing in this method
                            // treats it differently.
                            case CommandCode.M99:
                                tmpId = SendCmdCheckId(CommandCode.M99);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResM99Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResM99Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;

                            // R01 and R02 raise their own events in the same way, after removing
                            // the matching command.
                            case CommandCode.R01:
                                // As in the E and M cases, the event carries tmpId, the id
                                // SendCmdCheckId returned. That id need not be the id at the head
                                // of SendList, which is the one used as the cmdResultDic key
                                // above.
                                tmpId = SendCmdCheckId(CommandCode.R01);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResR01Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResR01Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            case CommandCode.R02:
                                tmpId = SendCmdCheckId(CommandCode.R02);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResR02Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResR02Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;

                            // E05 has no event, and its command is only removed from the queue.
                            case CommandCode.E05:
                                // E05 is listed apart from the other E codes but is handled like
                                // E11, with the lookup and the removal only.
                                tmpId = SendCmdCheckId(CommandCode.E05);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            // S01 to S04 raise events. The other S codes below only remove the
                            // matching command.
                            case CommandCode.S01:
                                // S01 to S04 raise ComResS01Recieved to ComResS04Recieved with
                                // only the id and the result, as the E and M codes do.
                                tmpId = SendCmdCheckId(CommandCode.S01);
                                if (tmpId > 0)
                                {
                                    // When the head id is registered in cmdResultDic, an invalid
                                    // result word has already thrown in the Enum.Parse above. In
                                    // that case this branch is reached only with a word that names
                                    // a CmdResult.Result.
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResS01Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResS01Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            case CommandCode.S02:
                                tmpId = SendCmdCheckId(CommandCode.S02);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResS02Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResS02Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            case CommandCode.S03:
                                tmpId = SendCmdCheckId(CommandCode.S03);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResS03Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResS03Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            case CommandCode.S04:
                                // S04 is the last Operation Function code in this switch that
                                // raises an event.
                                tmpId = SendCmdCheckId(CommandCode.S04);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                    switch (revstr.Substring(0, 3))
                                    {
                                        case "ACK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK);
                                            ComResS04Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResS04Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            // From here to the end of the Operation Function region, every case
                            // only removes its command. No listener hears about these replies from
                            // this method.
                            case CommandCode.S20:
                                tmpId = SendCmdCheckId(CommandCode.S20);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.S21:
                                tmpId = SendCmdCheckId(CommandCode.S21);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.S22:
                                // The check-then-delete pair is written out in each case rather
                                // than shared. A change to how matching or removal works has to be
                                // made in every case of this switch.
                                tmpId = SendCmdCheckId(CommandCode.S22);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.S23:
                                tmpId = SendCmdCheckId(CommandCode.S23);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.S24:
                                tmpId = SendCmdCheckId(CommandCode.S24);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.S25:
                                tmpId = SendCmdCheckId(CommandCode.S25);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.S26:
                                tmpId = SendCmdCheckId(CommandCode.S26);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.S27:
                                tmpId = SendCmdCheckId(CommandCode.S27);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.S29:
                                tmpId = SendCmdCheckId(CommandCode.S29);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.S48:
                                tmpId = SendCmdCheckId(CommandCode.S48);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.S49:
                                tmpId = SendCmdCheckId(CommandCode.S49);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.S53:
                                tmpId = SendCmdCheckId(CommandCode.S53);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.S54:
                                tmpId = SendCmdCheckId(CommandCode.S54);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.S55:
                                tmpId = SendCmdCheckId(CommandCode.S55);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.S56:
                                tmpId = SendCmdCheckId(CommandCode.S56);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.S56Q:
                                tmpId = SendCmdCheckId(CommandCode.S56Q);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            // The F, O and C codes below use the same removal-only shape as the S
                            // codes from S20.
                            case CommandCode.F01:
                                tmpId = SendCmdCheckId(CommandCode.F01);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.F02:
                                tmpId = SendCmdCheckId(CommandCode.F02);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.F03:
                                tmpId = SendCmdCheckId(CommandCode.F03);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.F04:
                                tmpId = SendCmdCheckId(CommandCode.F04);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.O01:
                                // Like the F and C codes, the O codes are matched and removed
                                // without a listener. The stored result in cmdResultDic, when
                                // there is one, is the only value kept from their reply.
                                tmpId = SendCmdCheckId(CommandCode.O01);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.O02:
                                tmpId = SendCmdCheckId(CommandCode.O02);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.O03:
                                tmpId = SendCmdCheckId(CommandCode.O03);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.O04:
                                tmpId = SendCmdCheckId(CommandCode.O04);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.O05:
                                tmpId = SendCmdCheckId(CommandCode.O05);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.O06:
                                tmpId = SendCmdCheckId(CommandCode.O06);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.O08:
                                tmpId = SendCmdCheckId(CommandCode.O08);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.C01:
                                tmpId = SendCmdCheckId(CommandCode.C01);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.C02:
                                tmpId = SendCmdCheckId(CommandCode.C02);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                // This break closes the last Operation Function case. The region
                                // directives around it have no effect on how the switch runs.
                                break;
                            #endregion  Operation Function

                            #region     Engineering Function
                            // The Engineering Function codes are matched by the same switch under
                            // the same rules. Apart from I00, each of them only removes its
                            // command.
                            case CommandCode.E06:
                                tmpId = SendCmdCheckId(CommandCode.E06);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.E08:
                                tmpId = SendCmdCheckId(CommandCode.E08);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.E09:
                                tmpId = SendCmdCheckId(CommandCode.E09);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.E14:
                                tmpId = SendCmdCheckId(CommandCode.E14);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.E25:
                                tmpId = SendCmdCheckId(CommandCode.E25);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.E26:
                                tmpId = SendCmdCheckId(CommandCode.E26);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.E28:
                                tmpId = SendCmdCheckId(CommandCode.E28);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.E30:
                                // A new command code needs its own case in this switch. Without
                                // one, its reply lands in default, is logged, and leaves its
                                // command queued.
                                tmpId = SendCmdCheckId(CommandCode.E30);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.E31:
                                tmpId = SendCmdCheckId(CommandCode.E31);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.E33:
                                tmpId = SendCmdCheckId(CommandCode.E33);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            // I00 is the only case here that passes data to its listener. Every
                            // other Engineering Function code only removes the matching command.
                            case CommandCode.I00:
                                // The I00 entry is removed before the history text is cut out, so
                                // the listener gets the content after the command has already left
                                // the queue.
                                tmpId = SendCmdCheckId(CommandCode.I00);
                                if (tmpId > 0)
                                {
                                    //履歴読出しの返信文字数はSTX+CMD+ACK/NAK+処理時間+RST+内容
                                    SendCmdDeleteId(tmpId);
                                    // The I00 reply is laid out as STX, command, ACK or NAK,
                                    // processing time, RST and then the content. On ACK the
                                    // content is passed to the listener with the id.
                                    switch (revstr.Substring(0, 3))
                                    {
                                        // The ACK for I00 is the only event in this method whose
                                        // arguments carry text.
                                        case "ACK":
                                            // Unlike the stored result above, this payload is not
                                            // cut at "\r\n". It is every character from index 8 to
                                            // the end of revstr.
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.ACK, revstr.Substring(8, revstr.Length - 8));
                                            // The listener receives the raw tail of the reply,
                                            // including any line break that was received, and has
                                            // to trim it itself if it needs bare content.
                                            ComResI00Recieved?.Invoke(this, argResponse);
                                            break;
                                        case "NAK":
                                            // A NAK for I00 carries no payload, only the id.
                                            argResponse = new RecieveCmdResponseEventArgs(tmpId, RecieveCmdResponseEventArgs.Result.NAK);
                                            ComResI00Recieved?.Invoke(this, argResponse);
                                            break;
                                    }
                                }
                                break;
                            case CommandCode.I07:
                                tmpId = SendCmdCheckId(CommandCode.I07);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.I14:
                                tmpId = SendCmdCheckId(CommandCode.I14);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            // D11, D18 and V01 finish the Engineering Function region with the
                            // same removal-only handling.
                            case CommandCode.D11:
                                tmpId = SendCmdCheckId(CommandCode.D11);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.D18:
                                tmpId = SendCmdCheckId(CommandCode.D18);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            case CommandCode.V01:
                                tmpId = SendCmdCheckId(CommandCode.V01);
                                if (tmpId > 0)
                                {
                                    SendCmdDeleteId(tmpId);
                                }
                                break;
                            #endregion  Engineering Function

                            #region     Failure Response
                            // These replies do not name the command they refuse, so there is no
                            // code to look up with SendCmdCheckId. Instead the command at index 0
                            // of SendList is handed to cmdAutoRemoveManager, which decides whether
                            // it is removed.
                            case CommandCode.HAD:
                            // DEL, FMT and BSY are stacked on the HAD label with no statements
                            // between them. That is the only fall-through C# allows, so all four
                            // codes run one body.
                            case CommandCode.DEL:
                            case CommandCode.FMT:
                            // tmpId is not set for these codes and no event is raised. A refusal
                            // is therefore visible only through cmdResultDic, when the head id was
                            // registered, and through whatever TryRemoveManualByIndex does.
                            case CommandCode.BSY:
                                //M01とM04のHADと
                                //M06010 H   O　まではdeleteしてはいけないが、
                                //P   O のDELには当てはまるので、以下のように判定させる
                                if (SendList.Count > 0)
                                {
                                    // The Count check keeps index 0 valid. A failure reply that
                                    // arrives while SendList is empty changes nothing.
                                    cmdAutoRemoveManager.TryRemoveManualByIndex(SendList, 0);
                                }
                                // Whatever TryRemoveManualByIndex decides, this case ends here.
                                // The finally still calls TcpSendCmd, so SendList may still hold
                                // the head command when sending resumes.
                                break;

                            #endregion  Failure Response

                            // Reaching default still leads to the finally, so the buffer is
                            // cleared, reception is re-armed and sending resumes even though the
                            // reply matched no case.
                            default:
                                // This branch is reached only for a parsed CommandCode that has no
                                // case above, because names outside the enum already threw in
                                // Enum.Parse. The raw reply is logged and SendList is left as it
                                // is, so the command waiting for this reply stays queued.
                                UIErrorFile.OutputText("ReceiveCallback Error:cmd is default:cmd=" + cmd + ", revstr=" + revstr);
                                // The default path logs and breaks without throwing, so the catch
                                // below is not entered and the reply is logged once.
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        //2020.02.25 オブジェクトを破棄後でイベント発生して例外発生する場合があったので回避
                        UIErrorFile.OutputText("ReceiveCallback Error" + Environment.NewLine + e.Message + Environment.NewLine + e.StackTrace);
                    }
                    finally
                    {
                        // This runs whether the reply was handled, ignored or threw. The next
                        // reply is therefore always written from the start of Buffer.
                        bufWritePoint = 0;
                        // Reception is re-armed before TcpSendCmd, so a receive is already pending
                        // when the next command goes out. Passing sock as the state is what the
                        // cast at the top of this method reads back.
                        sock.BeginReceive(RevBuffer, 0, RevBuffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), sock);

                        // This is called after every reply that contains the delimiter, including
                        // one whose parsing threw, so sending carries on with the queue.
                        TcpSendCmd();
                    }
                }
                else
                {
                    //正常に受信もしくはの通信遮断を検出した場合
                    sock.BeginReceive(RevBuffer, 0, RevBuffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), sock);
                }
            }
            finally
            {
                // The flag is cleared on every exit, including the early return after a failed
                // EndReceive and any exception escaping the inner blocks.
                IsProcessing_ReceiveCallback = false;
            }
        }

        #endregion -- TCIP
    }
}
