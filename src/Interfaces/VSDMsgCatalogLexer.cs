/*
 * Splits the text of a message catalog into a flat list of tokens in one left-to-right pass.
 * ParseResourceFile picks a branch from the current character, and each Read helper takes the
 * position by ref, moves it past what it consumes and returns the token text, so the loop resumes
 * right after that token. Spaces, tabs and carriage returns are dropped, but each '\n' becomes its
 * own LineBreak token, so callers still see the line structure. A character that starts no known
 * token, or a string that is never closed, raises VSDErrorException.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace com.quavanex.alsavel.codegen.Infra.Interfaces
{
    /// <summary>
    /// Lexer for message catalog (.CATNls) files
    /// </summary>
    public class VSDMsgCatalogLexer
    {
        /// <summary>
        /// Parses the resource file.
        /// </summary>
        /// <param name="iContent">The iContent.</param>
        /// <returns></returns>
        public static List<VSDResourceToken> ParseResourceFile(string iContent)
        {
            // Tokens are kept in source order and only LineBreak tokens mark line ends, so a
            // caller can rebuild line-based entries from this list.
            List<VSDResourceToken> tokens = new List<VSDResourceToken>();
            int contentLength = iContent.Length;
            int p = 0;
            while (p < contentLength)
            {
                char currentChar = iContent[p];

                // Skipping '\r' means a CRLF pair yields exactly one LineBreak token, the same as
                // a bare '\n'.
                if ((currentChar == ' ') || (currentChar == '\t') || (currentChar == '\r'))
                {
                    // Skip blank characters, no token
                    p++;
                }
                else if (currentChar == '\n')
                {
                    tokens.Add(new VSDResourceToken(VSDResourceTokenType.LineBreak));
                    p++;
                }
                else if (currentChar == ';')
                {
                    tokens.Add(new VSDResourceToken(VSDResourceTokenType.SemiColumn));
                    p++;
                }
                else if (currentChar == '=')
                {
                    tokens.Add(new VSDResourceToken(VSDResourceTokenType.Equals));
                    p++;
                }
                else if ((currentChar == '/') && (p < contentLength - 1) && (iContent[p + 1] == '/'))
                {
                    string comment = ReadComment(iContent, ref p);
                    tokens.Add(new VSDResourceToken(VSDResourceTokenType.Comment, comment));
                }
                else if ((currentChar == '<') && (p < contentLength - 1))
                {
                    // The text inside angle brackets is stored with the Comment token type. A '<'
                    // as the last character fails the bounds test and reaches the error instead.
                    string meta = ReadMeta(iContent, ref p);
                    tokens.Add(new VSDResourceToken(VSDResourceTokenType.Comment, meta));
                }
                else if (IsIdentifierCharacter(currentChar))
                {
                    // The first character is already known to be valid here, so ReadIdentifier
                    // always returns at least one character.
                    string identifier = ReadIdentifier(iContent, ref p);
                    tokens.Add(new VSDResourceToken(VSDResourceTokenType.Identifier, identifier));
                }
                else if (currentChar == '\"')
                {
                    string aString = ReadString(iContent, ref p);
                    tokens.Add(new VSDResourceToken(VSDResourceTokenType.String, aString));
                }
                else
                {
                    // Any other character, such as '-', '#' or a non-ASCII letter, stops lexing of
                    // the whole file.
                    throw new VSDErrorException("IDDDesignerMsg", "InvalidResourceFile");
                }
            }
            return tokens;
        }

        /// <summary>
        /// Reads the identifier.
        /// </summary>
        /// <param name="iContent">The iContent.</param>
        /// <param name="pos">The pos.</param>
        /// <returns></returns>
        private static String ReadIdentifier(String iContent, ref int pos)
        {
            int startPos = pos;
            int contentLength = iContent.Length;

            while (pos < contentLength && IsIdentifierCharacter(iContent[pos]))
                pos++;

            return iContent.Substring(startPos, pos - startPos);
        }

        /// <summary>
        /// Reads the comment.
        /// </summary>
        /// <param name="iContent">The iContent.</param>
        /// <param name="pos">The pos.</param>
        /// <returns></returns>
        private static String ReadComment(String iContent, ref int pos)
        {
            // Skips the two slashes so that only the comment text is returned.
            pos += 2;
            int startPos = pos;
            int contentLength = iContent.Length;

            // Stops before the '\n' without consuming it, so the main loop still emits the
            // LineBreak; a comment on the last line runs to the end of the content.
            while (pos < contentLength && iContent[pos] != '\n')
                pos++;

            return iContent.Substring(startPos, pos - startPos);
        }

        /// <summary>
        /// Reads the meta.
        /// </summary>
        /// <param name="iContent">Content of the i.</param>
        /// <param name="pos">The pos.</param>
        /// <returns></returns>
        private static String ReadMeta(String iContent, ref int pos)
        {
            pos += 1;
            int startPos = pos;
            int contentLength = iContent.Length;

            // If no '>' follows, the rest of the content is consumed as meta text and the main
            // loop ends.
            while (pos < contentLength)
            {
                if (iContent[pos] == '>')
                {
                    pos += 1;
                    break;
                }
                pos++;
            }
            return iContent.Substring(startPos, pos - startPos);
        }

        /// <summary>
        /// Reads the string.
        /// </summary>
        /// <param name="iContent">The iContent.</param>
        /// <param name="pos">The pos.</param>
        /// <returns></returns>
        private static String ReadString(String iContent, ref int pos)
        {
            // Skips the opening quote; the closing quote is consumed below but never added to the
            // result.
            pos += 1;

            StringBuilder aBuilder = new StringBuilder(50);
            int contentLength = iContent.Length;

            while (pos < contentLength)
            {
                char currentChar = iContent[pos];
                char nextChar;

                // Only backslash followed by a quote is an escape. Any other backslash is copied
                // as is, so the source text a\nb keeps both the backslash and the 'n'.
                if (currentChar == '\\')
                {
                    // Look ahead and see if it is a simple escape sequence
                    if (pos + 1 >= contentLength)
                    {
                        // A backslash as the very last character can never be followed by a
                        // closing quote, so it is rejected at once.
                        throw new VSDErrorException("IDDDesignerMsg", "InvalidResourceFile");
                    }
                    nextChar = iContent[pos + 1];

                    // Escaped double quote
                    if (nextChar == '\"')
                    {
                        aBuilder.Append('\"');
                        pos += 2;
                        continue;
                    }
                }

                // End of string found
                if (currentChar == '\"')
                {
                    // For the source text "say \"hi\"" the builder holds: say "hi".
                    string s = aBuilder.ToString();
                    pos += 1;
                    return s;
                }
                else
                {
                    aBuilder.Append(currentChar);
                    pos += 1;
                }

            } // End of while loop
            // Reached only when the content ends before a closing quote.
            throw new VSDErrorException("IDDDesignerMsg", "InvalidResourceFile");
        }

        /// <summary>
        /// Determines whether [is identifier character] [the specified c].
        /// </summary>
        /// <param name="c">The c.</param>
        /// <returns>
        /// 	<c>true</c> if [is identifier character] [the specified c]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsIdentifierCharacter(char c)
        {
            // Identifier characters are: [a-z], [A-Z], [0-9], '.', '_'
            if ((c >= 'a') && (c <= 'z')) return true;
            if ((c >= 'A') && (c <= 'Z')) return true;
            if ((c >= '0') && (c <= '9')) return true;
            if (c == '.') return true;
            if (c == '_') return true;

            // Only ASCII letters, digits, '.' and '_' pass, so an identifier such as Msg.Title_1
            // is read as a single token.
            return false;
        }
    }
}
