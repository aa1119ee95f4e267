/*
 * Loads a message catalog file into a name-to-text dictionary. It reads the whole file, tokenizes
 * it with VSDMsgCatalogLexer, and takes each Identifier, Equals, String, SemiColumn sequence as
 * one entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.quavanex.alsavel.codegen.Infra.Interfaces;

namespace com.quavanex.alsavel.codegen.Infra.Tools
{
    public class VSDICatalog : Dictionary<string, string>
    {
        public static VSDICatalog Load(String path)
        {
            VSDICatalog catalog = new VSDICatalog();

            using (StreamReader reader = new StreamReader(path))
            {
                string fileContent = reader.ReadToEnd();
                IList<VSDResourceToken> tokens = VSDMsgCatalogLexer.ParseResourceFile(fileContent);

                // Fill the catalog
                for (int tokenIndex = 0; tokenIndex < tokens.Count; tokenIndex ++)
                {
                    // Tokens that are not identifiers and lie outside an entry are skipped without
                    // error. An identifier with fewer than three tokens after it, or not followed
                    // by exactly those three kinds, throws Syntax error.
                    if (tokens[tokenIndex].TokenType == VSDResourceTokenType.Identifier)
                    {
                        // Now check the sequence
                        if (tokenIndex + 3 >= tokens.Count)
                        {
                            throw new Exception("Syntax error.");
                        }

                        if (tokens[tokenIndex + 1].TokenType != VSDResourceTokenType.Equals)
                        {
                            throw new Exception("Syntax error.");
                        }

                        if (tokens[tokenIndex + 2].TokenType != VSDResourceTokenType.String)
                        {
                            throw new Exception("Syntax error.");
                        }

                        if (tokens[tokenIndex + 3].TokenType != VSDResourceTokenType.SemiColumn)
                        {
                            throw new Exception("Syntax error.");
                        }

                        string key = tokens[tokenIndex].Data;
                        string value = tokens[tokenIndex + 2].Data;

                        // Add throws on a key that appears twice in the file, and GetMessage
                        // catches that as a failed load.
                        catalog.Add(key, value);

                        // Together with the loop increment this moves past the semicolon: for an
                        // entry starting at index 0, the next token checked is at index 4.
                        tokenIndex += 3;
                    }
                }
            }

            return catalog;
        }
    }
}
