using System;

namespace com.quavanex.alsavel.codegen.Infra.Interfaces
{
    /// <summary>
    /// Types tokens.
    /// </summary>
    public enum VSDResourceTokenType
    {
        /// <summary>
        /// LineBreak.
        /// </summary>
        LineBreak = 0,
        /// <summary>
        /// SemiColumn</summary>
        SemiColumn = 1,
        /// <summary>
        /// Equals.
        /// </summary>
        Equals = 2,
        /// <summary>
        /// Comment.
        /// </summary>
        Comment = 3,
        /// <summary>
        /// Identifier.
        /// </summary>
        Identifier = 4,
        /// <summary>
        /// String.
        /// </summary>
        String = 5,
        /// <summary>
        /// Meta.
        /// </summary>
        Meta = 6
    }

    /// <summary>
    /// VSDResourceToken.
    /// </summary>
    public class VSDResourceToken
    {
        /// <summary>
        /// Token type.
        /// </summary>
        private VSDResourceTokenType _tokenType;

        /// <summary>
        /// Data.
        /// </summary>
        private string _data;

        /// <summary>
        /// Gets the type of the token.
        /// </summary>
        /// <value>
        /// The type of the token.
        /// </value>
        public VSDResourceTokenType TokenType
        {
            // TokenType is set only in a constructor, so a token never changes type.
            get
            {
                return _tokenType;
            }
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public string Data
        {
            // Null for LineBreak, SemiColumn and Equals tokens, which use the one-argument
            // constructor; an empty string for an empty comment or quoted string.
            get
            {
                return _data;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VSDResourceToken"/> class.
        /// </summary>
        /// <param name="iTokenType">Type of the i token.</param>
        internal VSDResourceToken(VSDResourceTokenType iTokenType)
        {
            // Leaves _data null; used for tokens whose text is implied by their type.
            _tokenType = iTokenType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VSDResourceToken"/> class.
        /// </summary>
        /// <param name="iTokenType">Type of the i token.</param>
        /// <param name="iData">The i data.</param>
        internal VSDResourceToken(VSDResourceTokenType iTokenType, string iData)
        {
            // Comment tokens carry text without the leading "//"; String tokens carry text without
            // the quotes and with \" unescaped.
            _tokenType = iTokenType;
            _data = iData;
        }
    }
}
