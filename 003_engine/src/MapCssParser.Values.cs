/*
 * Turns the next tokens into one value subtree, and expr hands expression parsing on to
 * logicalExpression. single_value picks one of fifteen alternatives from the type of the next
 * token alone, matches the rest of that alternative, and rewrites it into a node of a VALUE_* type
 * or into a VALUE_RGB or VALUE_RGBA subtree. Both methods share the parser's input stream, tree
 * adaptor and backtracking state. While state.backtracking is above zero they only test whether
 * the input matches: they build no tree and report a mismatch through state.failed instead of
 * throwing. Outside backtracking, a RecognitionException is reported, the input is resynchronised
 * and an error node takes the rule's place, so callers always get a return scope back.
 */
using Antlr.Runtime;
using Antlr.Runtime.Tree;
public partial class MapCssParser : Antlr.Runtime.Parser {
	
	/// <summary>
	/// Parses one value. The returned scope records the first and last tokens consumed, and, when
	/// not backtracking, the tree built for the chosen alternative.
	/// </summary>
	[GrammarRule("single_value")]
	private  AstParserRuleReturnScope<object, IToken>  single_value ()
	{
		var retval =  new AstParserRuleReturnScope<object, IToken>();
		// Start is taken before anything is consumed, so the tree's token boundaries and any error
		// node begin at the value's first token.
		retval.Start =  input.LT(1);
		object root_0 = default(object);
	
		// These locals hold the tokens and sub-rule results that the rewrites below read. Tokens
		// of alternatives that were not taken stay null.
		IToken valueToken=default(IToken);
		IToken red=default(IToken);
		IToken green=default(IToken);
		IToken blue=default(IToken);
		IToken hex=default(IToken);
		IToken tag=default(IToken);
		IToken url=default(IToken);
		IToken rgbToken=default(IToken);
		IToken rgbOpen=default(IToken);
		IToken rgbComma1=default(IToken);
		IToken rgbComma2=default(IToken);
		IToken rgbClose=default(IToken);
		IToken rgbaToken=default(IToken);
		IToken rgbaOpen=default(IToken);
		IToken rgbaComma1=default(IToken);
		IToken rgbaComma2=default(IToken);
		IToken rgbaComma3=default(IToken);
		IToken rgbaClose=default(IToken);
		AstParserRuleReturnScope<object, IToken>  alpha =default(AstParserRuleReturnScope<object, IToken> );
		AstParserRuleReturnScope<object, IToken>  quotedText =default(AstParserRuleReturnScope<object, IToken> );
		AstParserRuleReturnScope<object, IToken>  ident =default(AstParserRuleReturnScope<object, IToken> );
	
		// Matched tokens are added to these streams only when not backtracking. The rewrites below
		// build their nodes straight from the locals, not from these streams.
		RewriteRuleTokenStream stream_POSITIVE_INT = new RewriteRuleTokenStream(adaptor,"token POSITIVE_INT");
		RewriteRuleTokenStream stream_NEGATIVE_INT = new RewriteRuleTokenStream(adaptor,"token NEGATIVE_INT");
		RewriteRuleTokenStream stream_POSITIVE_FLOAT = new RewriteRuleTokenStream(adaptor,"token POSITIVE_FLOAT");
		RewriteRuleTokenStream stream_NEGATIVE_FLOAT = new RewriteRuleTokenStream(adaptor,"token NEGATIVE_FLOAT");
		RewriteRuleTokenStream stream_INCREMENT = new RewriteRuleTokenStream(adaptor,"token INCREMENT");
		RewriteRuleTokenStream stream_POINTS = new RewriteRuleTokenStream(adaptor,"token POINTS");
		RewriteRuleTokenStream stream_PIXELS = new RewriteRuleTokenStream(adaptor,"token PIXELS");
		RewriteRuleTokenStream stream_PERCENTAGE = new RewriteRuleTokenStream(adaptor,"token PERCENTAGE");
		RewriteRuleTokenStream stream_URL = new RewriteRuleTokenStream(adaptor,"token URL");
		RewriteRuleTokenStream stream_RGB = new RewriteRuleTokenStream(adaptor,"token RGB");
		RewriteRuleTokenStream stream_117 = new RewriteRuleTokenStream(adaptor,"token 117");
		RewriteRuleTokenStream stream_119 = new RewriteRuleTokenStream(adaptor,"token 119");
		RewriteRuleTokenStream stream_118 = new RewriteRuleTokenStream(adaptor,"token 118");
		RewriteRuleTokenStream stream_RGBA = new RewriteRuleTokenStream(adaptor,"token RGBA");
		RewriteRuleTokenStream stream_HEXCOLOR = new RewriteRuleTokenStream(adaptor,"token HEXCOLOR");
		RewriteRuleTokenStream stream_OSM_TAG = new RewriteRuleTokenStream(adaptor,"token OSM_TAG");
		RewriteRuleSubtreeStream stream_num = new RewriteRuleSubtreeStream(adaptor,"rule num");
		RewriteRuleSubtreeStream stream_quoted = new RewriteRuleSubtreeStream(adaptor,"rule quoted");
		try 
    	{
			// The choice depends on one token of lookahead only. Every listed case sets alt1, so
			// its starting value of 15 never decides a branch by itself.
			int alt1 = 15;
			switch (input.LA(1))
			{
				case POSITIVE_INT :
				    alt1 = 1;
				    break;
				case NEGATIVE_INT :
				    alt1 = 2;
				    break;
				case POSITIVE_FLOAT :
				    alt1 = 3;
				    break;
				case NEGATIVE_FLOAT :
				    alt1 = 4;
				    break;
				case INCREMENT :
				    alt1 = 5;
				    break;
				case POINTS :
				    alt1 = 6;
				    break;
				case PIXELS :
				    alt1 = 7;
				    break;
				case PERCENTAGE :
				    alt1 = 8;
				    break;
				case URL :
				    alt1 = 9;
				    break;
				case RGB :
				    alt1 = 10;
				    break;
				case RGBA :
				    alt1 = 11;
				    break;
				case HEXCOLOR :
				    alt1 = 12;
				    break;
				// DQUOTED_STRING and token type 90 both lead to the quoted rule.
				case DQUOTED_STRING :
				case 90 :
				    alt1 = 13;
				    break;
				case OSM_TAG :
				    alt1 = 14;
				    break;
				// Token type 9 is the only way into the cssident alternative.
				case 9 :
				    alt1 = 15;
				    break;
				default :
				    // While backtracking, a token that starts no alternative only sets
				    // state.failed, so the enclosing speculative attempt can try something else
				    // without an exception.
				    if (state.backtracking > 0) { state.failed = true; return retval; }
				    // Outside backtracking, this exception is raised inside the try and caught by
				    // the catch below, which reports it and returns an error node.
				    NoViableAltException nvae_d1s0 =
				    new NoViableAltException("", 30, 0, input, 1);
				    throw nvae_d1s0;
			}
			switch (alt1) 
			{
				case 1 :
				    {
				    	// Match consumes the token when its type fits. On a mismatch during
				    	// backtracking it sets state.failed, and the next line returns the partly
				    	// filled scope at once.
				    	valueToken=(IToken)Match(input,POSITIVE_INT,Follow._POSITIVE_INT_in_single_value4163); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_POSITIVE_INT.Add(valueToken);

				    	// Tree building is skipped entirely while backtracking, because a
				    	// speculative pass only needs to know whether the input matched.
				    	if ( (state.backtracking == 0) ) {
				    	retval.Tree = root_0;
				    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
				    	root_0 = (object)adaptor.Nil();
				    	// The node keeps the matched token's text but takes the type VALUE_INT.
				    	// Positive and negative integers therefore get the same node type, and
				    	// only the text tells them apart.
				    	adaptor.AddChild(root_0, (object)adaptor.Create(VALUE_INT, valueToken));

				    	retval.Tree = root_0;
				    	}
				    }
				    break;
				case 2 :
				    {
				    	valueToken=(IToken)Match(input,NEGATIVE_INT,Follow._NEGATIVE_INT_in_single_value4186); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_NEGATIVE_INT.Add(valueToken);

				    	if ( (state.backtracking == 0) ) {
				    	retval.Tree = root_0;
				    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
				    	root_0 = (object)adaptor.Nil();
				    	// Same rewrite as the positive case: NEGATIVE_INT also becomes a VALUE_INT
				    	// node.
				    	adaptor.AddChild(root_0, (object)adaptor.Create(VALUE_INT, valueToken));

				    	retval.Tree = root_0;
				    	}
				    }
				    break;
				case 3 :
				    {
				    	valueToken=(IToken)Match(input,POSITIVE_FLOAT,Follow._POSITIVE_FLOAT_in_single_value4209); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_POSITIVE_FLOAT.Add(valueToken);

				    	if ( (state.backtracking == 0) ) {
				    	retval.Tree = root_0;
				    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
				    	root_0 = (object)adaptor.Nil();
				    	// POSITIVE_FLOAT and NEGATIVE_FLOAT, in the next alternative, both map to
				    	// VALUE_FLOAT.
				    	adaptor.AddChild(root_0, (object)adaptor.Create(VALUE_FLOAT, valueToken));

				    	retval.Tree = root_0;
				    	}
				    }
				    break;
				case 4 :
				    {
				    	valueToken=(IToken)Match(input,NEGATIVE_FLOAT,Follow._NEGATIVE_FLOAT_in_single_value4230); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_NEGATIVE_FLOAT.Add(valueToken);

				    	if ( (state.backtracking == 0) ) {
				    	retval.Tree = root_0;
				    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
				    	root_0 = (object)adaptor.Nil();
				    	adaptor.AddChild(root_0, (object)adaptor.Create(VALUE_FLOAT, valueToken));

				    	retval.Tree = root_0;
				    	}
				    }
				    break;
				case 5 :
				    {
				    	valueToken=(IToken)Match(input,INCREMENT,Follow._INCREMENT_in_single_value4252); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_INCREMENT.Add(valueToken);

				    	if ( (state.backtracking == 0) ) {
				    	retval.Tree = root_0;
				    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
				    	root_0 = (object)adaptor.Nil();
				    	// INCREMENT becomes a VALUE_INCREMENT node that carries the token's text.
				    	adaptor.AddChild(root_0, (object)adaptor.Create(VALUE_INCREMENT, valueToken));

				    	retval.Tree = root_0;
				    	}
				    }
				    break;
				case 6 :
				    {
				    	valueToken=(IToken)Match(input,POINTS,Follow._POINTS_in_single_value4278); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_POINTS.Add(valueToken);

				    	if ( (state.backtracking == 0) ) {
				    	retval.Tree = root_0;
				    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
				    	root_0 = (object)adaptor.Nil();
				    	// POINTS, PIXELS and PERCENTAGE each get their own VALUE_* type, so later
				    	// code can tell the units apart by node type alone.
				    	adaptor.AddChild(root_0, (object)adaptor.Create(VALUE_POINTS, valueToken));

				    	retval.Tree = root_0;
				    	}
				    }
				    break;
				case 7 :
				    {
				    	valueToken=(IToken)Match(input,PIXELS,Follow._PIXELS_in_single_value4295); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_PIXELS.Add(valueToken);

				    	if ( (state.backtracking == 0) ) {
				    	retval.Tree = root_0;
				    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
				    	root_0 = (object)adaptor.Nil();
				    	adaptor.AddChild(root_0, (object)adaptor.Create(VALUE_PIXELS, valueToken));

				    	retval.Tree = root_0;
				    	}
				    }
				    break;
				case 8 :
				    {
				    	valueToken=(IToken)Match(input,PERCENTAGE,Follow._PERCENTAGE_in_single_value4315); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_PERCENTAGE.Add(valueToken);

				    	if ( (state.backtracking == 0) ) {
				    	retval.Tree = root_0;
				    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
				    	root_0 = (object)adaptor.Nil();
				    	adaptor.AddChild(root_0, (object)adaptor.Create(VALUE_PERCENTAGE, valueToken));

				    	retval.Tree = root_0;
				    	}
				    }
				    break;
				case 9 :
				    {
				    	url=(IToken)Match(input,URL,Follow._URL_in_single_value4330); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_URL.Add(url);

				    	if ( (state.backtracking == 0) ) {
				    	retval.Tree = root_0;
				    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
				    	root_0 = (object)adaptor.Nil();
				    	// Unlike the other single-token alternatives, the node's text comes from
				    	// the string that _extractUrl returns for the token, not from the token
				    	// itself.
				    	adaptor.AddChild(root_0, (object)adaptor.Create(VALUE_URL, _extractUrl(url)));

				    	retval.Tree = root_0;
				    	}
				    }
				    break;
				case 10 :
				    {
				    	// This alternative needs, in this order: RGB, token 117, three
				    	// POSITIVE_INT tokens separated by token 119, then token 118. A negative
				    	// or float component fails at that Match, so only POSITIVE_INT components
				    	// are accepted.
				    	rgbToken=(IToken)Match(input,RGB,Follow._RGB_in_single_value4345); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_RGB.Add(rgbToken);

				    	rgbOpen=(IToken)Match(input,117,Follow._117_in_single_value4347); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_117.Add(rgbOpen);

				    	red=(IToken)Match(input,POSITIVE_INT,Follow._POSITIVE_INT_in_single_value4351); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_POSITIVE_INT.Add(red);

				    	rgbComma1=(IToken)Match(input,119,Follow._119_in_single_value4353); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_119.Add(rgbComma1);

				    	green=(IToken)Match(input,POSITIVE_INT,Follow._POSITIVE_INT_in_single_value4357); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_POSITIVE_INT.Add(green);

				    	rgbComma2=(IToken)Match(input,119,Follow._119_in_single_value4359); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_119.Add(rgbComma2);

				    	blue=(IToken)Match(input,POSITIVE_INT,Follow._POSITIVE_INT_in_single_value4363); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_POSITIVE_INT.Add(blue);

				    	rgbClose=(IToken)Match(input,118,Follow._118_in_single_value4365); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_118.Add(rgbClose);

				    	if ( (state.backtracking == 0) ) {
				    	retval.Tree = root_0;
				    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
				    	root_0 = (object)adaptor.Nil();
				    	{
				    	    object root_1 = (object)adaptor.Nil();
				    	    // BecomeRoot makes the new VALUE_RGB node the parent, and the three
				    	    // components are then added under it in red, green, blue order.
				    	    root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(VALUE_RGB, "VALUE_RGB"), root_1);

				    	    // For components matched as 255, 128 and 0, the subtree is VALUE_RGB
				    	    // with the children VALUE_INT 255, VALUE_INT 128 and VALUE_INT 0.
				    	    adaptor.AddChild(root_1, (object)adaptor.Create(VALUE_INT, red));
				    	    adaptor.AddChild(root_1, (object)adaptor.Create(VALUE_INT, green));
				    	    adaptor.AddChild(root_1, (object)adaptor.Create(VALUE_INT, blue));

				    	    adaptor.AddChild(root_0, root_1);
				    	}

				    	retval.Tree = root_0;
				    	}
				    }
				    break;
				case 11 :
				    {
				    	// Same sequence as the RGB alternative, plus a third token 119 and an
				    	// alpha value parsed by the num rule before the closing token 118.
				    	rgbaToken=(IToken)Match(input,RGBA,Follow._RGBA_in_single_value4408); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_RGBA.Add(rgbaToken);

				    	rgbaOpen=(IToken)Match(input,117,Follow._117_in_single_value4410); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_117.Add(rgbaOpen);

				    	red=(IToken)Match(input,POSITIVE_INT,Follow._POSITIVE_INT_in_single_value4414); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_POSITIVE_INT.Add(red);

				    	rgbaComma1=(IToken)Match(input,119,Follow._119_in_single_value4416); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_119.Add(rgbaComma1);

				    	green=(IToken)Match(input,POSITIVE_INT,Follow._POSITIVE_INT_in_single_value4420); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_POSITIVE_INT.Add(green);

				    	rgbaComma2=(IToken)Match(input,119,Follow._119_in_single_value4422); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_119.Add(rgbaComma2);

				    	blue=(IToken)Match(input,POSITIVE_INT,Follow._POSITIVE_INT_in_single_value4426); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_POSITIVE_INT.Add(blue);

				    	rgbaComma3=(IToken)Match(input,119,Follow._119_in_single_value4428); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_119.Add(rgbaComma3);

				    	// PushFollow records what may follow num, so that error recovery inside
				    	// num knows which tokens to resynchronise on. PopFollow removes that
				    	// record again after the call.
				    	PushFollow(Follow._num_in_single_value4432);
				    	alpha = num();
				    	PopFollow();
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_num.Add(alpha.Tree);
				    	rgbaClose=(IToken)Match(input,118,Follow._118_in_single_value4434); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_118.Add(rgbaClose);

				    	if ( (state.backtracking == 0) ) {
				    	retval.Tree = root_0;
				    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
				    	root_0 = (object)adaptor.Nil();
				    	{
				    	    object root_1 = (object)adaptor.Nil();
				    	    root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(VALUE_RGBA, "VALUE_RGBA"), root_1);

				    	    adaptor.AddChild(root_1, (object)adaptor.Create(VALUE_INT, red));
				    	    adaptor.AddChild(root_1, (object)adaptor.Create(VALUE_INT, green));
				    	    adaptor.AddChild(root_1, (object)adaptor.Create(VALUE_INT, blue));
				    	    // The alpha child is built from the source text that num matched, from
				    	    // alpha.Start to alpha.Stop, not from num's tree. It is always typed
				    	    // VALUE_FLOAT, even when that text is an integer.
				    	    adaptor.AddChild(root_1, (object)adaptor.Create(VALUE_FLOAT, (alpha!=null?input.ToString(alpha.Start,alpha.Stop):null)));

				    	    adaptor.AddChild(root_0, root_1);
				    	}

				    	retval.Tree = root_0;
				    	}
				    }
				    break;
				case 12 :
				    {
				    	// A single HEXCOLOR token is rewritten below into the same VALUE_RGB shape
				    	// that the RGB alternative builds, so later code can handle both forms
				    	// alike.
				    	hex=(IToken)Match(input,HEXCOLOR,Follow._HEXCOLOR_in_single_value4469); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_HEXCOLOR.Add(hex);

				    	if ( (state.backtracking == 0) ) {
				    	retval.Tree = root_0;
				    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
				    	root_0 = (object)adaptor.Nil();
				    	{
				    	    object root_1 = (object)adaptor.Nil();
				    	    root_1 = (object)adaptor.BecomeRoot((object)adaptor.Create(VALUE_RGB, "VALUE_RGB"), root_1);

				    	    // Each component's text is whatever _red, _green and _blue return for
				    	    // the HEXCOLOR token.
				    	    adaptor.AddChild(root_1, (object)adaptor.Create(VALUE_INT, _red(hex)));
				    	    adaptor.AddChild(root_1, (object)adaptor.Create(VALUE_INT, _green(hex)));
				    	    adaptor.AddChild(root_1, (object)adaptor.Create(VALUE_INT, _blue(hex)));

				    	    adaptor.AddChild(root_0, root_1);
				    	}

				    	retval.Tree = root_0;
				    	}
				    }
				    break;
				case 13 :
				    {
				    	PushFollow(Follow._quoted_in_single_value4494);
				    	// quoted runs as a sub-rule and its tree goes into stream_quoted. The
				    	// rewrite below uses only the span of source text it covered.
				    	quotedText = quoted();
				    	PopFollow();
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_quoted.Add(quotedText.Tree);

				    	if ( (state.backtracking == 0) ) {
				    	retval.Tree = root_0;
				    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
				    	root_0 = (object)adaptor.Nil();
				    	// The VALUE_QUOTED node holds the raw source text from quotedText.Start to
				    	// quotedText.Stop, so any characters that quoted matched around the
				    	// content remain in the text.
				    	adaptor.AddChild(root_0, (object)adaptor.Create(VALUE_QUOTED, (quotedText!=null?input.ToString(quotedText.Start,quotedText.Stop):null)));

				    	retval.Tree = root_0;
				    	}
				    }
				    break;
				case 14 :
				    {
				    	tag=(IToken)Match(input,OSM_TAG,Follow._OSM_TAG_in_single_value4526); 
				    	if (state.failed) return retval;
				    	if ( state.backtracking == 0 ) stream_OSM_TAG.Add(tag);

				    	if ( (state.backtracking == 0) ) {
				    	retval.Tree = root_0;
				    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
				    	root_0 = (object)adaptor.Nil();
				    	// An OSM_TAG token becomes a VALUE_KEYWORD node that carries the tag
				    	// token's text.
				    	adaptor.AddChild(root_0, (object)adaptor.Create(VALUE_KEYWORD, tag));

				    	retval.Tree = root_0;
				    	}
				    }
				    break;
				case 15 :
				    {
				    	// This is the only alternative with no rewrite. cssident's tree is added
				    	// unchanged under a nil root.
				    	root_0 = (object)adaptor.Nil();

				    	PushFollow(Follow._cssident_in_single_value4556);
				    	ident = cssident();
				    	PopFollow();
				    	if (state.failed) return retval;
				    	// Outside backtracking, cssident's tree becomes this rule's result without
				    	// any change.
				    	if ( state.backtracking == 0 ) adaptor.AddChild(root_0, ident.Tree);

				    }
				    break;

			}
			// LT(-1) is the last token consumed, so Start and Stop together cover every token this
			// value took.
			retval.Stop = input.LT(-1);

    	if ( (state.backtracking == 0) )
    	{	retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
    	}
		}

		catch (RecognitionException e) 
    	{
    		// ReportError records the problem and Recover skips input to resynchronise, so parsing
    		// goes on instead of stopping at the first error.
    		ReportError(e);
    		Recover(input,e);
	    	// The error node covers the tokens from the rule's start to the last token consumed,
	    	// so the caller still gets a tree.
	    	retval.Tree = (object)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);	
		}
		finally 
    	{
        }
		return retval;
	}

	/// <summary>
	/// Passes straight through to logicalExpression and returns its tree unchanged. This rule
	/// consumes no tokens of its own.
	/// </summary>
	[GrammarRule("expr")]
	private  AstParserRuleReturnScope<object, IToken>  expr ()
	{
		var retval =  new AstParserRuleReturnScope<object, IToken>();
		retval.Start =  input.LT(1);
		object root_0 = default(object);
	
		AstParserRuleReturnScope<object, IToken>  logicalExpression13 =default(AstParserRuleReturnScope<object, IToken> );
	
	
		try 
    	{
			{
			 	// A nil root holds the single child tree, and RulePostProcessing below replaces
			 	// the nil root with that child.
			 	root_0 = (object)adaptor.Nil();

				PushFollow(Follow._logicalExpression_in_expr4577);
				logicalExpression13 = logicalExpression();
				PopFollow();
				// A speculative mismatch inside logicalExpression comes back through state.failed
				// and stops this rule as well, before any tree work is done.
				if (state.failed) return retval;
				if ( state.backtracking == 0 ) adaptor.AddChild(root_0, logicalExpression13.Tree);

			}
			// Stop is the last token that logicalExpression consumed, so this rule's boundaries
			// match those of the inner expression.
			retval.Stop = input.LT(-1);

    	if ( (state.backtracking == 0) )
    	{	retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
    	}
		}

		catch (RecognitionException e) 
    	{
    		// A recognition error raised under logicalExpression and not handled there is caught
    		// here. It is reported and recovered from in the same way as in single_value.
    		ReportError(e);
    		Recover(input,e);
	    	// An error node spanning the failed tokens becomes the result tree, so callers of expr
	    	// always get a tree back.
	    	retval.Tree = (object)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);	
		}
		finally 
    	{
        }
		return retval;
	}

}
